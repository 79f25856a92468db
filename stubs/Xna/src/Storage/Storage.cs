// Stand-in for XNA 3.1 storage: a connected StorageDevice whose containers are folders
// <MyDocuments>/SavedGames/<exe name>/<container name> (MyDocuments is $HOME on Linux).
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice() { }

        public bool IsConnected { get { return true; } }

        /// <summary>Opens the container folder, creating it when missing.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string exeName = entry == null ? "Game" : entry.GetName().Name;
            string path = Path.Combine(Path.Combine(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SavedGames"), exeName), titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        string path;
        bool isDisposed;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        /// <summary>As in XNA, a disposed container no longer gives its path.</summary>
        public string Path
        {
            get
            {
                if (isDisposed)
                    throw new ObjectDisposedException("StorageContainer");
                return path;
            }
        }
        public bool IsDisposed { get { return isDisposed; } }

        public void Dispose()
        {
            isDisposed = true;
        }
    }
}
