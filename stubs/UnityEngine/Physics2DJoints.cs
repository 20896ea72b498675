// Stand-in for UnityEngine's 2D joints and their motor/limit/suspension values (no simulation; the engine is not here).
namespace UnityEngine
{
    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public struct JointSuspension2D { public float dampingRatio, frequency, angle; }

    public class Joint2D : Behaviour
    {
    }

    public class AnchoredJoint2D : Joint2D
    {
    }

    // Nothing is simulated: a used motor is taken to run at its set speed; angles and translations stay held.
    public class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public JointSuspension2D suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
        public bool useMotor;
        public float jointSpeed => useMotor && enabled ? motor.motorSpeed : 0;
    }
}
