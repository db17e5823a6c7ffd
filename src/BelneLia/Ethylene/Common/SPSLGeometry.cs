using System.IO;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One SPSL furnace geometry file: known to the database, present in the geometry folder, or
    /// both. Its position in <see cref="ECSupport.SPSLGeometries"/> + 1 is the geometry id of a
    /// furnace type.
    /// </summary>
    public class SPSLGeometry
    {
        private readonly string _filename;
        private readonly string _folder;
        private readonly bool _inDatabase;

        /// <summary>
        /// Creates the entry of a file name (without folder).
        /// </summary>
        public SPSLGeometry(string filename, string folder, bool inDatabase)
        {
            _filename = filename;
            _folder = folder;
            _inDatabase = inDatabase;
        }

        /// <summary>The file name without folder.</summary>
        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>Whether the database's list of geometry files holds it.</summary>
        public bool InDatabase
        {
            get { return _inDatabase; }
        }

        /// <summary>Whether the file exists in the geometry folder now.</summary>
        public bool OnDisk
        {
            get { return !string.IsNullOrEmpty(_folder) && File.Exists(QualifiedFilename); }
        }

        /// <summary>The file name with the geometry folder.</summary>
        public string QualifiedFilename
        {
            get { return string.IsNullOrEmpty(_folder) ? _filename : Path.Combine(_folder, _filename); }
        }
    }
}
