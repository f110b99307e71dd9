/*
 * Groups the values for one STU3 exchange: bundle id, action, connection settings, raw data,
 * message, bundle object and logging flag.
 */
namespace ValbeRia.Fhir
{
    using ValbeRia.Fhir.Entities.Stu3;

    public class FhirStu3CommunicationData
    {
        public string BundleId { get; set; }

        public string Action { get; set; }

        public FhirConnectionData ConnectionData { get; set; }

        public string Data { get; set; }

        public string Message { get; set; }

        public VosBundleVosPvs VosPVSBundle { get; set; }

        public bool Logging { get; set; }
    }
}
