using System;

namespace Game.Core.Build {
    /// <summary>
    /// Buildable file structure, if we want to load one complete object from disk, we ask for a BuildFileStruct
    /// list where we want to load all the objects.
    /// 
    /// Follow is an example:
    /// BuildFileStruct[]    files = new BuildFileStruct[]{
    ///											new BuildFileStruct("Scene1_Core", ".prefab"),
    ///											new BuildFileStruct("Scene1_SomeUI1", ".prefab"),
    ///											new BuildFileStruct("Scene1_SomeUI2", ".prefab"),
    ///											new BuildFileStruct("Scene1_SomeMesh"),
    ///											new BuildFileStruct("Scene1_SomeTextures", ".dae"),
    ///											new BuildFileStruct("Scene1_AnimationClips"),
    ///								};
    ///								
    /// Not like the simple LoadFromResource in Unity3D, in FileStruct file that include all the mesh, texture and animation
    /// data, we could merge this files spread in different path, and merge them into a Unity3D Object by necessary (that is,
    /// the files we need including the prefab, mesh, texture or animation we want to make into one "GameObject" which will
    /// be used to instanciated a complete and tangible one.
    /// </summary>
    public class BuildFileStruct{
        
        #region InnerProperty
        private string _fileName;			                // file name
        private string _fileExt;			                // extensible name
        #endregion

        #region Construct
        /// <summary>
        /// fileExt is stored as given; the other constructor uses an empty string for it.
        /// </summary>
        public BuildFileStruct(string fileName, string fileExt) {
            _fileName = fileName;
            _fileExt = fileExt;
        }

        public BuildFileStruct(string fileName) {
            _fileName = fileName;
            _fileExt = string.Empty;
        }

        /// <summary>
        /// Return the pure name of this file without extensible name.
        /// </summary>
        /// <returns>The name.</returns>
        public string FileName {
            get {
                return _fileName;
            }
        }

        /// <summary>
        /// Return the extensible name of this file.
        /// </summary>
        /// <returns>The extensible name.</returns>
        public string FileExt {
            get {
                return _fileExt;
            }
        }
        #endregion

        /// <summary>
        /// Return the instance id.
        /// </summary>
        /// <returns>The ID.</returns>
        public override string ToString() {
            // Used as the dedup key in BuilderBase. With no extension it ends in "_", for example
            // "Scene1_Core_".
            return string.Format("{0}_{1}", _fileName, _fileExt);
        }
    }
}
