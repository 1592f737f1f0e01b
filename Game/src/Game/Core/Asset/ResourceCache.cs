using System;
using UnityEngine;
using Game.Core.Common;

namespace ResourceCache
{
    /// <summary>
    /// One waiting load of a file: the type asked for, the callback and its arguments.
    /// </summary>
    public sealed class LoadFile
    {
        public Type type;
        public Game.Core.Asset.AssetsAgent.CbHandleFileComplete cb;
        public object[] args;
    }

    /// <summary>
    /// Where a handled file is read from: a project asset path ("Assets/...") for local loads, or
    /// a URL for downloads; IsBundle marks an asset bundle download, read through the cache.
    /// </summary>
    public sealed class FileAddresses
    {
        public FileAddresses(string realAddress, bool isBundle)
        {
            RealAddress = realAddress;
            IsBundle = isBundle;
        }

        public string RealAddress { get; private set; }

        public bool IsBundle { get; private set; }
    }
}
