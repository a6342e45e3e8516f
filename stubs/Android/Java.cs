// Host stand-in for Mono.Android's Java.* bindings (not served here): the Java base types and the
// exception types the Android head catches, in Java's hierarchy so its catch order compiles.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing releases nothing here; in Mono.Android it releases the object's Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// The Java class bound to a .NET type; the job scheduler creates the service from it.
    /// </summary>
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
            var service = (global::Android.App.ServiceAttribute)Attribute.GetCustomAttribute(type, typeof(global::Android.App.ServiceAttribute));
            Name = service?.Name ?? type.FullName;
        }

        public string Name { get; }

        internal Type Type { get; }

        public static Class FromType(Type type) => new Class(type ?? throw new ArgumentNullException(nameof(type)));
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }
}

namespace Java.Net
{
    public class SocketException : Java.IO.IOException
    {
        public SocketException(string message) : base(message)
        {
        }
    }

    public class BindException : SocketException
    {
        public BindException(string message) : base(message)
        {
        }
    }

    public class ConnectException : SocketException
    {
        public ConnectException(string message) : base(message)
        {
        }
    }

    public class NoRouteToHostException : SocketException
    {
        public NoRouteToHostException(string message) : base(message)
        {
        }
    }

    public class PortUnreachableException : SocketException
    {
        public PortUnreachableException(string message) : base(message)
        {
        }
    }

    public class UnknownServiceException : Java.IO.IOException
    {
        public UnknownServiceException(string message) : base(message)
        {
        }
    }

    public class UnknownHostException : Java.IO.IOException
    {
        public UnknownHostException(string message) : base(message)
        {
        }
    }
}

namespace Java.Nio.Channels
{
    public class ClosedChannelException : Java.IO.IOException
    {
        public ClosedChannelException(string message) : base(message)
        {
        }
    }

    public class InterruptedByTimeoutException : Java.IO.IOException
    {
        public InterruptedByTimeoutException(string message) : base(message)
        {
        }
    }
}
