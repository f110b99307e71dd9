/*
 * Holds a site's module licenses as pairs of a flag and an optional expiry, and computes an active
 * state for six of them. A module counts as active only if its flag is set and its expiry is
 * either missing or later than the local current time. ModuleHzv has no expiry and no active-state
 * property, so callers read its flag directly.
 */
using System;

namespace DalteRen.Configuration
{
    /// <summary>
    /// Die Lizenz des Standorts (Module der Dalverex-Lizenzen), gehalten in <see cref="UiConfig.License"/>.
    /// </summary>
    public sealed class UserLicense
    {
        public bool ModuleBase { get; set; }
        /// <summary>
        /// A null expiry means the module never expires, so ModuleBase true with a null expiry
        /// stays active.
        /// </summary>
        public DateTime? ModuleBaseExpiry { get; set; }

        public bool ModuleAdditionalDoctor { get; set; }
        public DateTime? ModuleAdditionalDoctorExpiry { get; set; }

        public bool ModuleDentist { get; set; }
        public DateTime? ModuleDentistExpiry { get; set; }

        public bool ModuleDentistGroup { get; set; }
        public DateTime? ModuleDentistGroupExpiry { get; set; }

        public bool ModulePsychotherapist { get; set; }
        public DateTime? ModulePsychotherapistExpiry { get; set; }

        public bool ModulePsychotherapistGroup { get; set; }
        public DateTime? ModulePsychotherapistGroupExpiry { get; set; }

        public bool ModuleAdFree { get; set; }
        public DateTime? ModuleAdFreeExpiry { get; set; }

        public bool ModuleHzv { get; set; }

        /// <summary>Ein Modul ist aktiv, wenn es lizenziert und nicht abgelaufen ist.</summary>
        private static bool IsActive(bool module, DateTime? expiry) => module && (expiry == null || expiry > DateTime.Now);

        /// <summary>
        /// This is evaluated on every read against DateTime.Now, so the value can turn false while
        /// the program runs. For example, ModuleBase true with an expiry one minute ago gives
        /// false.
        /// </summary>
        public bool IsModuleBaseActive => IsActive(ModuleBase, ModuleBaseExpiry);
        public bool IsModuleAdditionalDoctorActive => IsActive(ModuleAdditionalDoctor, ModuleAdditionalDoctorExpiry);
        public bool IsModuleDentistActive => IsActive(ModuleDentist, ModuleDentistExpiry);
        public bool IsModuleDentistGroupActive => IsActive(ModuleDentistGroup, ModuleDentistGroupExpiry);
        public bool IsModulePsychotherapistActive => IsActive(ModulePsychotherapist, ModulePsychotherapistExpiry);
        public bool IsModulePsychotherapistGroupActive => IsActive(ModulePsychotherapistGroup, ModulePsychotherapistGroupExpiry);
    }
}
