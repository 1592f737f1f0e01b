/*
 * Stores one bundle's version, checksum and file size in serializable fields. The checksum is kept
 * as an int and converted back to uint when read. In the default unchecked context the bits are
 * preserved, so uint 4294967295 is stored as -1 and Checksum returns 4294967295 again. The
 * two-argument constructor leaves the size at 0, and the parameterless one leaves all three values
 * at 0.
 */
using System;
using UnityEngine;
using Game.Core.Util;
using Game.Core.Common;

namespace Game.Core.Asset
{
    ////////////////////////////////////////////////////////////////////////////
    //	class AssetBundleInfo
    [Serializable]
    public sealed class AssetBundleInfo
    {
        [SerializeField]
        private int _version;
        [SerializeField]
        private int _checksum;
        [SerializeField]
        private int _fileSize;

        public uint Checksum { get { return (uint)_checksum; } }
        public int Version { get { return _version; } }
        public int FileSize { get { return _fileSize; } }

        public AssetBundleInfo()
        {
            _checksum = 0;
            _version = 0;
            _fileSize = 0;
        }

        public AssetBundleInfo(int version, uint checksum)
        {
            _checksum = (int)checksum;
            _version = version;
            _fileSize = 0;
        }
        public AssetBundleInfo(int version, uint checksum, int size)
        {
            _checksum = (int)checksum;
            _version = version;
            _fileSize = size;
        }
    }
}
