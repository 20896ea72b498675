using System;

/// <summary>
/// The current time as the network service tells it.
/// </summary>
public interface INetworkTime
{
    DateTime CurrentTime { get; }
}
