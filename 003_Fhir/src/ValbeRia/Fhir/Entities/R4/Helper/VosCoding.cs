/*
 * Holds one coded value with its code, display, system, version, the URL of the extension that
 * carries it, and a free text.
 */
using GalsavanFramework;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosCoding
    {
        public string Code { get; set; }
        public string Display { get; set; }
        public string System { get; set; }
        public string Version { get; set; }
        public string ExtensionUrl { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Text is left out, so two codings that differ only in Text get the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(Code, Display, System, Version, ExtensionUrl);
        }

    }
}
