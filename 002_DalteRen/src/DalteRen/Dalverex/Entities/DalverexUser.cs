using Newtonsoft.Json;
using System;
using GalsavanFramework;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Dalverex.Entities
{
    /// <summary>
    /// Representaion of a user loaded from the praxis user management
    /// </summary>
    public sealed class DalverexUser
    {
        /// <summary>
        /// DalverexUser ID
        /// </summary>
        [JsonProperty("id_user")]
        public int Id { get; set; }

        /// <summary>
        /// Unique ID of loaded user
        /// </summary>
        [JsonProperty("uuid_user")]
        public string Guid { get; set; }

        /// <summary>
        /// Email of the user
        /// </summary>
        [JsonProperty("email_user")]
        public string Email { get; set; }

        /// <summary>
        /// First name of the user
        /// </summary>
        [JsonProperty("firstname_user")]
        public string FirstName { get; set; }

        /// <summary>
        /// Last name of the user
        /// </summary>
        [JsonProperty("name_user")]
        public string LastName { get; set; }

        /// <summary>
        /// Salutation ID of the salutation defined for this user
        /// </summary>
        [JsonProperty("id_title")]
        public int? SalutationId { get; set; }

        /// <summary>
        /// Salutation defined for this user
        /// </summary>
        [JsonProperty("name_title")]
        public string Salutation { get; set; }

        /// <summary>
        /// ID of the title defined for this user
        /// </summary>
        [JsonProperty("id_second_title")]
        public int? TitleId { get; set; }

        /// <summary>
        /// Respectively the title of the user
        /// </summary>
        [JsonProperty("name_second_title")]
        public string Title { get; set; }

        /// <summary>
        /// Profession ID defined by this user
        /// </summary>
        [JsonProperty("id_profession")]
        public int? ProfessionId { get; set; }

        /// <summary>
        /// Discipline ID of this user base on loaded praxis definitions
        /// </summary>
        [JsonProperty("id_specialty")]
        public int? DisciplineId { get; set; }

        /// <summary>
        /// Street of this user
        /// </summary>
        [JsonProperty("address_user")]
        public string Street { get; set; }

        /// <summary>
        /// Zipcode of this user
        /// </summary>
        [JsonProperty("postal_code_user")]
        public string ZipCode { get; set; }

        /// <summary>
        /// City where the user lives and works
        /// </summary>
        [JsonProperty("city_user")]
        public string City { get; set; }

        /// <summary>
        /// RPPS number of this user if available
        /// </summary>
        [JsonProperty("rpps_user")]
        public string Lanr { get; set; }

        /// <summary>
        /// Status whether the user is concidered active in DALVEREX (1)
        /// </summary>
        [JsonProperty("active_user")]
        [JsonConverter(typeof(Int32ToBooleanSerializer))]
        public bool IsActive { get; set; }

        /// <summary>
        /// Whether the registration is completed (1) or not (0)
        /// </summary>
        [JsonProperty("valid_user")]
        [JsonConverter(typeof(Int32ToBooleanSerializer))]
        public bool IsRegistrationComplete { get; set; }

        /// <summary>
        /// Last autologin key that was loaded from DALVEREX
        /// Is used to filter login which are not anymore valid due to renewed login
        /// </summary>
        [JsonProperty("autolog_key_user")]
        public string AutoLoginKey { get; set; }

        /// <summary>
        /// Creates a DALVEREX user prefilled with the data of the given user entity
        /// </summary>
        /// <param name="user">User entity providing the data</param>
        /// <param name="dalverexUserId">DALVEREX ID of the user</param>
        public static DalverexUser FromUser(UserManagement.Entities.GalsavanUser user, int dalverexUserId)
        {
            // Only profile fields are filled. Guid, SalutationId, TitleId, IsActive,
            // IsRegistrationComplete and AutoLoginKey keep their defaults (null or false), and
            // Lanr is taken from Lanr1.
            return new DalverexUser
            {
                Id = dalverexUserId,
                Email = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Salutation = user.Salutation,
                Title = user.Title,
                ProfessionId = user.ProfessionId,
                DisciplineId = user.DisciplineId,
                Street = user.Street,
                ZipCode = user.ZipCode,
                City = user.City,
                Lanr = user.Lanr1
            };
        }

        /// <summary>
        /// Sets all params of the user entity to the values of the current Dalverex user
        /// </summary>
        /// <param name="user">User to fill with all values of this Dalverex user</param>
        public void CopyTo(UserManagement.Entities.GalsavanUser user)
        {
            // Id, Lanr, SalutationId, TitleId, the two status flags and AutoLoginKey are not
            // copied. The DALVEREX Guid is stored as DalverexGuid. Keep this field list in step
            // with the DbUser overload.
            user.Email = Email;
            user.FirstName = FirstName;
            user.LastName = LastName;
            user.Salutation = Salutation;
            user.Title = Title;
            user.ProfessionId = ProfessionId;
            user.DisciplineId = DisciplineId;
            user.Street = Street;
            user.ZipCode = ZipCode;
            user.City = City;
            user.DalverexGuid = Guid;
        }

        /// <summary>
        /// Sets all params of the user entity to the values of the current Dalverex user
        /// </summary>
        /// <param name="user">User to fill with all values of this Dalverex user</param>
        internal void CopyTo(UserManagement.Sql.DbUser user)
        {
            // Same field set as the GalsavanUser overload; a field added to one should be added to
            // the other.
            user.Email = Email;
            user.FirstName = FirstName;
            user.LastName = LastName;
            user.Salutation = Salutation;
            user.Title = Title;
            user.ProfessionId = ProfessionId;
            user.DisciplineId = DisciplineId;
            user.Street = Street;
            user.ZipCode = ZipCode;
            user.City = City;
            user.DalverexGuid = Guid;
        }

        /// <summary>
        /// Decodes a dalverex profile
        /// </summary>
        internal DalverexUser Decode()
        {
            // The decoding below works on the object ConvertObject returns, and that object is
            // what the caller gets back.
            DalverexUser decoded = CSharp.ConvertObject<DalverexUser>(this);

            // Only these five text fields are HTML-decoded; Salutation, Title, ZipCode and Lanr
            // are returned as they are, and a null field stays null. Example: "M&uuml;ller"
            // becomes "Müller". Decoding an already decoded value changes it again, e.g.
            // "&amp;lt;" becomes "&lt;" and then "<", so a profile should pass through here once.
            decoded.Email = System.Web.HttpUtility.HtmlDecode(decoded.Email);
            decoded.FirstName = System.Web.HttpUtility.HtmlDecode(decoded.FirstName);
            decoded.LastName = System.Web.HttpUtility.HtmlDecode(decoded.LastName);
            decoded.Street = System.Web.HttpUtility.HtmlDecode(decoded.Street);
            decoded.City = System.Web.HttpUtility.HtmlDecode(decoded.City);

            return decoded;
        }
    }
}
