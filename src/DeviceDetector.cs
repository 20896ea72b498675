using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Identifies the device by a hash of its model and looks it up in the known-device list, a JSON
/// text resource "Devices" ({"devices":[{"hash","model","api","system"}]}); with no such resource
/// every device is unknown.
/// </summary>
public static class DeviceDetector
{
    public const string DEVICE_HASH_KEY = "DeviceHash";

    private const string DEVICES_RESOURCE = "Devices";

    [Serializable]
    public class Device
    {
        public int hash;
        public string model;
        public int api;
        public string system;

        public override string ToString() => model + " (" + system + " " + api + ")";
    }

    [Serializable]
    private class DeviceList
    {
        public Device[] devices;
    }

    private static readonly Dictionary<int, Device> _devices = new Dictionary<int, Device>();

    // FNV-1a over the model name: the same on every run, unlike string.GetHashCode.
    public static int GetDeviceHash()
    {
        unchecked
        {
            int hash = (int)2166136261;
            foreach (char c in SystemInfo.deviceModel)
                hash = (hash ^ c) * 16777619;
            return hash;
        }
    }

    public static void LoadDevices()
    {
        _devices.Clear();
        TextAsset asset = Resources.Load<TextAsset>(DEVICES_RESOURCE);
        if (asset == null)
            return;
        DeviceList list = JsonUtility.FromJson<DeviceList>(asset.text);
        if (list != null && list.devices != null)
            foreach (Device device in list.devices)
                _devices[device.hash] = device;
    }

    public static Device GetDevice(int hash)
    {
        return _devices.TryGetValue(hash, out Device device) ? device : null;
    }
}
