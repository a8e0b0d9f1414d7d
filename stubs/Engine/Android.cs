// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): a Java class's full
// name makes the C# class of that name here, and Call goes to its method of that name. Beside it,
// stand-ins of the Java classes used: UnityPlayer, and the Bluetooth printer plugin with its device.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            instance = Activator.CreateInstance(JavaType(className), args);
        }

        protected AndroidJavaObject() { }

        protected static Type JavaType(string className) => typeof(AndroidJavaObject).Assembly.GetType(className, true);

        public T Call<T>(string methodName, params object[] args) => (T)instance.GetType().GetMethod(methodName).Invoke(instance, args);
        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = JavaType(className);
        }

        public T GetStatic<T>(string fieldName) => (T)type.GetField(fieldName).GetValue(null);
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity;
    }
}

namespace com.example.btprinter
{
    // The printer plugin and its device: Bluetooth is on, the paired printers come from BT_PAIRED
    // (name@address,...; none when unset), connecting needs the BLUETOOTH_CONNECT permission, a
    // ticket's text goes to standard output and its image to printed-qr.png in the working folder.
    public class BtPrinter
    {
        string connected;

        static (string name, string address)[] Paired() =>
            (Environment.GetEnvironmentVariable("BT_PAIRED") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('@')).Select(p => (p[0], p[1])).ToArray();

        public bool isAvailable() => true;
        public bool isEnabled() => true;
        public string listPaired() => JsonSerializer.Serialize(Paired().Select(p => new { p.name, p.address }));

        public bool connect(string address)
        {
            if (!UnityEngine.Android.Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_CONNECT"))
            {
                Debug.Log("BtPrinter: no BLUETOOTH_CONNECT permission");
                return false;
            }
            connected = Paired().Any(p => p.address == address) ? address : null;
            Debug.Log(connected == null ? "BtPrinter: " + address + " is not paired" : "BtPrinter: connected to " + address);
            return connected != null;
        }

        public void disconnect()
        {
            connected = null;
            Debug.Log("BtPrinter: disconnected");
        }

        public bool printText(string text)
        {
            if (connected == null) return false;
            Console.WriteLine("BtPrinter printText:\n" + text);
            return true;
        }

        public bool printImage(byte[] png)
        {
            if (connected == null) return false;
            File.WriteAllBytes("printed-qr.png", png);
            Debug.Log("BtPrinter printImage: printed-qr.png");
            return true;
        }
    }
}
