// Stand-in for the extractor framework's settings types (namespace FrogExtractorLibrary.Settings),
// written from this project's callers.
using System;
using System.Collections.Generic;

namespace FrogExtractorLibrary.Settings
{
    /// <summary>
    /// The school the host extracts for, with the values it holds for the plug-in's custom settings.
    /// </summary>
    public class School
    {
        public Guid Guid { get; set; }
        public string LACode { get; set; }
        public string SchoolCode { get; set; }
        public Dictionary<string, string> CustomSettings { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// A setting the plug-in asks the host for; Key names its value in School.CustomSettings.
    /// </summary>
    public class Custom
    {
        public Custom(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool StoreEncrypted { get; set; }
    }
}
