/*
 * Keeps a few per-user switches and a FHIR URL in an INI file handled by the IniDataFile base,
 * which receives the path and the loadFile flag. OnLoad copies values out of a parsed IniFile into
 * the properties. OnSave builds a new IniFile from the current property values.
 */
using ValbeRia.IO;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.FileFormats.Ini;

namespace DalteRen.Configuration
{
    public sealed class UserConfig : IniDataFile
    {
        public bool SkipOnlineCheck { get; set; }

        public bool SkipSystemCheck { get; set; }

        public bool LoggingVerbose { get; set; }
        
        public string FhirUrl { get; set; }

        public UserConfig(string path, bool loadFile) : base(path, loadFile)
        {
        }

        /// <summary>
        /// Each section lookup is wrapped in CSharp.Try and then checked for null. When a section
        /// is absent or its lookup fails, the properties belonging to it keep their current values.
        /// The boolean reads pass "no" as the third argument of the property lookup.
        /// </summary>
        protected override void OnLoad(IniFile ini)
        {
            var iniSectionNet = CSharp.Try(() => ini.Sections["net", true]);
            if (iniSectionNet != null)
            {
                SkipOnlineCheck = iniSectionNet.Properties["skip_online_check", true, "no"].BooleanValue.Value;
                SkipSystemCheck = iniSectionNet.Properties["skip_system_check", true, "no"].BooleanValue.Value;
            }

            var iniSectionLogging = CSharp.Try(() => ini.Sections["logging", true]);
            if (iniSectionLogging != null)
            {
                LoggingVerbose = iniSectionLogging.Properties["verbose", true, "no"].BooleanValue.Value;
            }

            var iniSectionFhir = CSharp.Try(() => ini.Sections["fhir", true]);
            if (iniSectionFhir != null)
            {
                // The null-conditional keeps a missing Value as null, and ToNullIfEmpty turns an
                // empty url into null, so FhirUrl is never an empty string from this path.
                FhirUrl = iniSectionFhir.Properties["url", true].Value?.ToNullIfEmpty();
            }
        }

        /// <summary>
        /// Writes all three sections with every key each time, so a saved file lists each setting
        /// even when it is false or FhirUrl is null.
        /// </summary>
        protected override IniFile OnSave()
        {
            var ini = new IniFile();

            var iniSectionNet = new IniSection("net");
            iniSectionNet.Properties.Add(new IniProperty("skip_online_check", SkipOnlineCheck));
            iniSectionNet.Properties.Add(new IniProperty("skip_system_check", SkipSystemCheck));
            ini.Sections.Add(iniSectionNet);

            var iniSectionLogging = new IniSection("logging");
            iniSectionLogging.Properties.Add(new IniProperty("verbose", LoggingVerbose));
            ini.Sections.Add(iniSectionLogging);
            
            var iniSectionFhir = new IniSection("fhir");
            iniSectionFhir.Properties.Add(new IniProperty("url", FhirUrl));
            ini.Sections.Add(iniSectionFhir);

            return ini;
        }
    }
}
