/*
 * Maps a row of d4d.dictionaryvalue, which pairs a required key of at most 200 characters with an
 * optional value of any length.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("dictionaryvalue", Schema = "d4d")]
    internal class DbDictionaryValue : SqlEntity
    {
        [Required]
        [StringLength(200)]
        public String Key { get; set; }

        public String Value { get; set; }
    }
}
