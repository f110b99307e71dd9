/*
 * Entity Framework mapping of the d4d.crypto_keys table, holding a machine name, a key type and
 * raw key bytes. Both explicit conversions map null to null and otherwise copy all four fields.
 * KeyData is assigned by reference, so both objects share one byte array.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DalteRen.UserManagement.Entities;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("crypto_keys", Schema = "d4d")]
    internal class DbCryptoKey : SqlEntity
    {
        public String MachineName { get; set; }

        public String KeyType { get; set; }

        public Byte[] KeyData { get; set; }

        public static explicit operator GalsavanCryptoKey(DbCryptoKey dbCryptoKey)
        {
            if (dbCryptoKey == null)
                return null;

            return new GalsavanCryptoKey
            {
                Id = dbCryptoKey.Id,
                KeyType = dbCryptoKey.KeyType,
                KeyData = dbCryptoKey.KeyData,
                MachineName = dbCryptoKey.MachineName
            };
        }

        /// <summary>
        /// Mirrors the conversion above, so a round trip keeps Id, key type, machine name and the
        /// same array.
        /// </summary>
        public static explicit operator DbCryptoKey(GalsavanCryptoKey galsavanCryptoKey)
        {
            if (galsavanCryptoKey == null)
                return null;

            return new DbCryptoKey
            {
                Id = galsavanCryptoKey.Id,
                KeyType = galsavanCryptoKey.KeyType,
                KeyData = galsavanCryptoKey.KeyData,
                MachineName = galsavanCryptoKey.MachineName
            };
        }
    }
}
