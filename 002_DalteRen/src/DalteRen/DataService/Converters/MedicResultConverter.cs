/*
 * Turns Medic red-hand-letter results into a GalsavanRedHandLetterCollection. The result overload
 * takes ResultObject.RedHandLetters and passes the array to the array overload, which converts
 * each element through the client's MedicEntityConverter.
 */
using System.Linq;
using JetBrains.Annotations;


namespace DalteRen.DataService.Converters
{
    internal sealed class MedicResultConverter
    {
        private readonly DataServiceClient _dataServiceClient;


        public MedicResultConverter([NotNull] DataServiceClient dataServiceClient)
        {
            _dataServiceClient = dataServiceClient;
        }


        public Entities.GalsavanRedHandLetterCollection GetRedHandLetters(Medic.Results.MedicGetRedHandLettersResult result)
        {
            return GetRedHandLetters(result.ResultObject.RedHandLetters);
        }


        public Entities.GalsavanRedHandLetterCollection GetRedHandLetters(Medic.Entities.RedHandLetter[] result)
        {
            // Each element goes through MedicEntityConverter.RedHandLetter in array order. A null
            // array makes Select throw ArgumentNullException.
            return new Entities.GalsavanRedHandLetterCollection(result.Select(redHandLetter => _dataServiceClient.MedicEntityConverter.RedHandLetter(redHandLetter)));
        }
    }
}
