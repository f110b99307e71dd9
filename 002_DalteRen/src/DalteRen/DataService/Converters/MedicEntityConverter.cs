/*
 * Maps a Medic red-hand-letter record to a GalsavanRedHandLetter entity. The three text fields are
 * trimmed, and the id, validity dates and document are copied as they are. MedicResultConverter
 * reaches this mapping through the client's MedicEntityConverter property.
 */
using JetBrains.Annotations;


namespace DalteRen.DataService.Converters
{
    internal sealed class MedicEntityConverter
    {
        private readonly DataServiceClient _dataServiceClient;


        public MedicEntityConverter([NotNull] DataServiceClient dataServiceClient)
        {
            _dataServiceClient = dataServiceClient;
        }


        public Entities.GalsavanRedHandLetter RedHandLetter(Medic.Entities.RedHandLetter redHandLetter)
        {
            // Name, NameShort and DescriptionShort must not be null, because Trim is called on
            // each of them with no null check.
            return new Entities.GalsavanRedHandLetter
                   {
                       Id               = redHandLetter.Id,
                       Name             = redHandLetter.Name.Trim(),
                       NameShort        = redHandLetter.NameShort.Trim(),
                       DescriptionShort = redHandLetter.DescriptionShort.Trim(),
                       ValidFrom        = redHandLetter.ValidFrom,
                       ValidTo          = redHandLetter.ValidTo,
                       Document         = redHandLetter.Document
                   };
        }
    }
}
