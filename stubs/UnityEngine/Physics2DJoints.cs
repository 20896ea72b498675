// Stand-in for UnityEngine's 2D joints and their motor/limit/suspension values (no simulation; the engine is not here).
namespace UnityEngine
{
    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public struct JointSuspension2D { public float dampingRatio, frequency, angle; }
    public struct JointAngleLimits2D { public float min, max; }
    public struct JointTranslationLimits2D { public float min, max; }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    // Nothing is simulated: a used motor is taken to run at its set speed; angles and translations stay held.
    public class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public bool useMotor, useLimits;
        public JointAngleLimits2D limits;
        public float referenceAngle, jointAngle;
        public float jointSpeed => useMotor && enabled ? motor.motorSpeed : 0;
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public bool useMotor, useLimits, autoConfigureAngle;
        public JointTranslationLimits2D limits;
        public float angle, referenceAngle, jointTranslation;
        public float jointSpeed => useMotor && enabled ? motor.motorSpeed : 0;
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public JointSuspension2D suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
        public bool useMotor;
        public float jointTranslation, jointAngle;
        public float jointSpeed => useMotor && enabled ? motor.motorSpeed : 0;
    }
}
