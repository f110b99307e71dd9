using System;
using System.Collections.Generic;
using System.Linq;
using DalteRen.Configuration;
using GalsavanFramework.Extensions;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanUser : Entity
{
    /// <summary>Gibt an, ob der Benutzer ein DALVEREX-Benutzer ist. Er wird sonst als Dritter-Benutzer behandelt.</summary>
    private bool _IsDalverex;
    /// <summary>Spiegelt solange IsDalverex wieder, bis Care-User erfasst werden.</summary>
    private bool? _IsCare;
    /// <summary>Enthält den Anmeldenamen.</summary>
    private string _UserName;
    /// <summary>Enthält die Email-Adresse.</summary>
    private string _Email;
    /// <summary>Enthält die Email-Adresse für die Rechnung.</summary>
    private string _BillingEmail;
    /// <summary>Gibt an, ob der Benutzer aktiv ist.</summary>
    private bool _IsActive;
    /// <summary>Enthält das Passwort.</summary>
    private string _Password;
    /// <summary>Enthält den Vornamen.</summary>
    private string _FirstName;
    /// <summary>Enthält den Nachnamen.</summary>
    private string _LastName;
    /// <summary>Gibt die ID des Verordners an.</summary>
    private string _PrescriberId;
    /// <summary>Enthält die Anrede (Herr/Frau/Dr./Prof. Dr. usw).</summary>
    private string _Salutation;
    /// <summary>Enthält den Titel-Zusatz (Med./Dipl. Kfm./MBA usw).</summary>
    private string _Title;
    /// <summary>Gibt die Berufsinformation an.</summary>
    private int? _ProfessionId;
    /// <summary>Gibt die Fachrichtung an.</summary>
    private int? _DisciplineId;
    /// <summary>Enthält die Telefonnummer.</summary>
    private string _Phone;
    /// <summary>Enthält die Straße.</summary>
    private string _Street;
    /// <summary>Enthält die PLZ.</summary>
    private string _ZipCode;
    /// <summary>Enthält den Ort.</summary>
    private string _City;
    /// <summary>Enthält die Betriebsstätten-Nummer.</summary>
    private string _Bsnr;
    /// <summary>Enthält die Arztnummer 1.</summary>
    private string _Lanr1;
    /// <summary>Enthält die Arztnummer 2.</summary>
    private string _Lanr2;
    /// <summary>Enthält die Arztnummer 3.</summary>
    private string _Lanr3;
    /// <summary>Enthält die Arztnummer 4.</summary>
    private string _Lanr4;
    /// <summary>Enthält die Arztnummer 5.</summary>
    private string _Lanr5;
    /// <summary>Enthält die Telematik-ID.</summary>
    private string _TelematikId;
    /// <summary>Enthält die ausgewählte Arztnummer (bei mehreren vorhandenen Lanrs).</summary>
    private string _SelectedLanr;
    /// <summary>Enthält die ausgewählte drittbenutzer-Arztnummer (bei mehreren vorhandenen Intialisierten Lanrs).</summary>
    private string _SelectedAssignedLanr;
    /// <summary>Enthält die ID des DALVEREX-Benutzers.</summary>
    private int? _DalverexUserId;
    /// <summary>Enthält das DALVEREX-Passwort.</summary>
    private string _DalverexPassword;
    /// <summary>Enthält den Zeitstempel für den letzten DALVEREX-Login.</summary>
    private DateTime? _DalverexLoginTimeStamp;
    /// <summary>Enthält die DALVEREX-GUID.</summary>
    private string _DalverexGuid;

    /// <summary>Enthält die Sitzungs-ID für den Medic Webclient.</summary>
    private string _MedicSessionId;

    /// <summary>Enthält die CARE-FacilityId</summary>
    private string _CareFacilityId;

    /// <summary>Enthält den Refreshtoken für DalverexCare</summary>
    private string _CareRefreshToken;

    private UiConfig _UiConfig;

    private VosUser _SelectedAssignedUser;

    private VosBusinessUnit _SelectedBusinessUnit;

    /// <summary>Enthält die zugewiesenen Benutzer, mit denen gearbeitet werden kann.</summary>
    private VosUserCollection _AssignedUsers;
    /// <summary>Enthält die Rollen.</summary>
    private VosRoleCollection _Roles;

    /// <summary>Enthält die Betriebseinheiten.</summary>
    private VosBusinessUnitCollection _BusinessUnits;

    public bool IsDalverex
    {
        get => _IsDalverex;
        set => Set(ref _IsDalverex, value);
    }

    public bool? IsCare
    {
        get => _IsCare;
        set => Set(ref _IsCare, value);
    }

    /// <summary>Ruft den Anmeldenamen ab oder legt diesen fest.</summary>
    public string UserName
    {
        get => _UserName;
        set
        {
            Set(ref _UserName, value);
            // DisplayName and DisplayNameWithTitle fall back to UserName when both name parts are
            // empty, so they are refreshed here as well.
            RaisePropertyChanged("DisplayName");
            RaisePropertyChanged("DisplayNameWithTitle");
        }
    }

    /// <summary>Ruft die Email-Adresse ab oder legt diese fest.</summary>
    public string Email
    {
        get => _Email;
        set => Set(ref _Email, value);
    }
        
    public string BillingEmail
    {
        get => _BillingEmail;
        set => Set(ref _BillingEmail, value);
    }
        
    /// <summary>Ruft ab oder legt fest, ob der Benutzer aktiv ist.</summary>
    public bool IsActive
    {
        get => _IsActive;
        set => Set(ref _IsActive, value);
    }

    /// <summary>Ruft das Passwort ab oder legt dieses fest.</summary>
    public string Password
    {
        get => _Password;
        set => Set(ref _Password, value);
    }

    /// <summary>Ruft den Vornamen ab oder legt diesen fest.</summary>
    public string FirstName
    {
        get => _FirstName;
        set
        {
            Set(ref _FirstName, value);
            // FullName and both display names are computed from the name parts and get no
            // notification of their own, so every name setter raises them.
            RaisePropertyChanged("FullName");
            RaisePropertyChanged("DisplayName");
            RaisePropertyChanged("DisplayNameWithTitle");
        }
    }

    /// <summary>Ruft den Nachnamen ab oder legt diesen fest.</summary>
    public string LastName
    {
        get => _LastName;
        set
        {
            Set(ref _LastName, value);
            RaisePropertyChanged("FullName");
            RaisePropertyChanged("DisplayName");
            RaisePropertyChanged("DisplayNameWithTitle");
        }
    }

    /// <summary>Ruft die Verordner-ID ab oder legt diese fest.</summary>
    public string PrescriberId
    {
        get => _PrescriberId;
        set => Set(ref _PrescriberId, value);
    }

    /// <summary>Ruft die Anrede (Herr/Frau/Dr./Prof. Dr. usw) ab oder legt diese fest.</summary>
    public string Salutation
    {
        get => _Salutation;
        set => Set(ref _Salutation, value);
    }

    /// <summary>Ruft den Titel-Zusatz (Med./Dipl. Kfm./MBA usw) ab oder legt diese fest.</summary>
    public string Title
    {
        get => _Title;
        set
        {
            Set(ref _Title, value);
            RaisePropertyChanged("DisplayNameWithTitle");
        }
    }

    /// <summary>Ruft die Berufsinformation ab oder legt diese fest.</summary>
    public int? ProfessionId
    {
        get => _ProfessionId;
        set => Set(ref _ProfessionId, value);
    }

    /// <summary>Ruft die Fachrichtung ab oder legt diese fest.</summary>
    public int? DisciplineId
    {
        get => _DisciplineId;
        set => Set(ref _DisciplineId, value);
    }

    /// <summary>Ruft die Telefonnummer ab oder legt diese fest.</summary>
    public string Phone
    {
        get => _Phone;
        set => Set(ref _Phone, value);
    }

    /// <summary>Ruft die Straße ab oder legt diese fest.</summary>
    public string Street
    {
        get => _Street;
        set => Set(ref _Street, value);
    }

    /// <summary>Ruft die PLZ ab oder legt diese fest.</summary>
    public string ZipCode
    {
        get => _ZipCode;
        set => Set(ref _ZipCode, value);
    }

    /// <summary>Ruft den Ort ab oder legt diesen fest.</summary>
    public string City
    {
        get => _City;
        set => Set(ref _City, value);
    }

    /// <summary>Ruft die Betriebsstätten-Nummer (BSNR) ab oder legt diese fest.</summary>
    public string Bsnr
    {
        get => _Bsnr;
        set => Set(ref _Bsnr, value);
    }

    /// <summary>Ruft die Arztnummer 1 ab oder legt diese fest.</summary>
    public string Lanr1
    {
        get => _Lanr1;
        set
        {
            Set(ref _Lanr1, value);
            // Lanrs and LanrDisplayName are computed from all five slots, so every Lanr setter
            // raises both.
            RaisePropertyChanged("Lanrs");
            RaisePropertyChanged("LanrDisplayName");
        }
    }

    /// <summary>Ruft die Arztnummer 2 ab oder legt diese fest.</summary>
    public string Lanr2
    {
        get => _Lanr2;
        set
        {
            Set(ref _Lanr2, value);
            RaisePropertyChanged("Lanrs");
            RaisePropertyChanged("LanrDisplayName");
        }
    }

    /// <summary>Ruft die Arztnummer 3 ab oder legt diese fest.</summary>
    public string Lanr3
    {
        get => _Lanr3;
        set
        {
            Set(ref _Lanr3, value);
            RaisePropertyChanged("Lanrs");
            RaisePropertyChanged("LanrDisplayName");
        }
    }

    /// <summary>Ruft die Arztnummer 4 ab oder legt diese fest.</summary>
    public string Lanr4
    {
        get => _Lanr4;
        set
        {
            Set(ref _Lanr4, value);
            RaisePropertyChanged("Lanrs");
            RaisePropertyChanged("LanrDisplayName");
        }
    }

    /// <summary>Ruft die Arztnummer 5 ab oder legt diese fest.</summary>
    public string Lanr5
    {
        get => _Lanr5;
        set
        {
            Set(ref _Lanr5, value);
            RaisePropertyChanged("Lanrs");
            RaisePropertyChanged("LanrDisplayName");
        }
    }

    /// <summary>Ruft die Telematik-ID ab oder legt diese fest.</summary>
    public string TelematikId
    {
        get => _TelematikId;
        set => Set(ref _TelematikId, value);
    }

    /// <summary>Ruft die ausgewählte Arztnummer ab oder legt diese fest (wenn mehrere vorhanden).</summary>
    public string SelectedLanr
    {
        get => _SelectedLanr;
        set => Set(ref _SelectedLanr, value);
    }

    /// <summary>Gibt die ausgewählte drittbenutzer-Arztnummer an, wenn mehrere vorhandenen zur Auswahl stehen.</summary>
    public string SelectedAssignedLanr
    {
        get => _SelectedAssignedLanr;
        set => Set(ref _SelectedAssignedLanr, value);
    }

    /// <summary>Ruft die ID des DALVEREX-Benutzers ab oder legt diese fest.</summary>
    public int? DalverexUserId
    {
        get => _DalverexUserId;
        set => Set(ref _DalverexUserId, value);
    }

    /// <summary>Ruft das DALVEREX-Passwort ab oder legt dieses fest.</summary>
    public string DalverexPassword
    {
        get => _DalverexPassword;
        set => Set(ref _DalverexPassword, value);
    }

    /// <summary>Ruft den Zeitstempel für den letzten DALVEREX-Login ab oder legt diesen fest.</summary>
    public DateTime? DalverexLoginTimeStamp
    {
        get => _DalverexLoginTimeStamp;
        set => Set(ref _DalverexLoginTimeStamp, value);
    }

    /// <summary>Ruft die DALVEREX-GUID ab oder legt diese fest.</summary>
    public string DalverexGuid
    {
        get => _DalverexGuid;
        set => Set(ref _DalverexGuid, value);
    }

    /// <summary>Gibt die Sitzungs-ID für den Medic Webclient an.</summary>
    public string MedicSessionId
    {
        get => _MedicSessionId;
        set => Set(ref _MedicSessionId, value);
    }

    /// <summary>Gibt die CARE-FacilityId an.</summary>
    public string CareFacilityId
    {
        get => _CareFacilityId;
        set => Set(ref _CareFacilityId, value);
    }

    /// <summary>Gibt den Refreshtoken für DalverexCare an.</summary>
    public string CareRefreshToken
    {
        get => _CareRefreshToken;
        set => Set(ref _CareRefreshToken, value);
    }

    public UiConfig UiConfig
    {
        get => _UiConfig; 
        set=> Set(ref _UiConfig, value);  
    }
        
    public VosUser SelectedAssignedUser {
        get => _SelectedAssignedUser;
        set => Set(ref _SelectedAssignedUser, value);
    }
        
    public VosBusinessUnit SelectedBusinessUnit
    {
        get => _SelectedBusinessUnit;
        set => Set(ref _SelectedBusinessUnit, value);
    }

    /// <summary>Ruft die zugewiesenen Benutzer ab, mit denen gearbeitet werden kann, oder legt diese fest.</summary>
    public VosUserCollection AssignedUsers
    {
        get => _AssignedUsers;
        set => Set(ref _AssignedUsers, value);
    }

    /// <summary>Ruft die Rollen ab oder legt diese fest.</summary>
    public VosRoleCollection Roles
    {
        get => _Roles;
        set => Set(ref _Roles, value);
    }

    /// <summary>Ruft die Betriebseinheiten ab oder legt diese fest.</summary>
    public VosBusinessUnitCollection BusinessUnits
    {
        get => _BusinessUnits;
        set => Set(ref _BusinessUnits, value);
    }

    /// <summary>Ruft den vollständigen Namen des Benutzers ab.</summary>
    public string FullName => (FirstName + " " + LastName).Trim();

    /// <summary>Ruft die Benutzer-Anzeige ab.</summary>
    public string DisplayName => (FirstName.IsNullOrEmpty() && LastName.IsNullOrEmpty()) ? UserName : (FirstName + " " + LastName).Trim();

    /// <summary>Ruft die Benutzer-Anzeige mit Titel ab.</summary>
    public string DisplayNameWithTitle => (FirstName.IsNullOrEmpty() && LastName.IsNullOrEmpty()) ? UserName : (Title + " " + FirstName + " " + LastName).Replace("  ", " ")
        .Trim();

    /// <summary>Ruft die kombinierte Arztnummer für die Datenbank ab oder legt diese fest.</summary>
    public string DbLanr
    {
        get
        {
            // Empty slots are skipped, so gaps close on a round trip: Lanr1 "A", Lanr2 null and
            // Lanr3 "C" store "A;C", which reloads as Lanr1 "A" and Lanr2 "C". With no numbers at
            // all the result is null rather than an empty string.
            var r = Lanrs.AsString(";");

            return r.ToNullIfEmpty();
        }
        set
        {
            var ar = value?.Split(';');

            // The value is split on ';' into positions 1 to 5. Missing parts become null, parts
            // after the fifth are dropped, and a null value clears all five.
            Lanr1 = ar is { Length: >= 1 } ? ar[0] : null;

            Lanr2 = ar is { Length: >= 2 } ? ar[1] : null;

            Lanr3 = ar is { Length: >= 3 } ? ar[2] : null;

            Lanr4 = ar is { Length: >= 4 } ? ar[3] : null;

            Lanr5 = ar is { Length: >= 5 } ? ar[4] : null;
        }
    }

    /// <summary>Gibt die Arztnummern als Array zurück.</summary>
    public string[] Lanrs => new[]
        {
            Lanr1, Lanr2, Lanr3, Lanr4, Lanr5
        }.Where(str => !str.IsNullOrEmpty())
        .ToArray();

    /// <summary>Gibt die Arztnummern als Zeichenfolge zurück, die zur Anzeige verwendet wird.</summary>
    /// <value>Die besitzt Kommas zwischen den Arztnummern.</value>
    public string LanrDisplayName => Lanrs.AsString(", ");

    /// <summary>Gibt die Anzahl der verfügbaren Arztnummern zurück.</summary>
    public int LanrCount
    {
        // This counts up to the highest non-null slot, not the entries of Lanrs. An empty string
        // still counts, lower gaps are included, and the result is 1 even when no number is set.
        get
        {
            if (Lanr5 != null)
            {
                return 5;
            }

            if (Lanr4 != null)
            {
                return 4;
            }

            if (Lanr3 != null)
            {
                return 3;
            }

            if (Lanr2 != null)
            {
                return 2;
            }

            return 1;
        }
    }

    /// <summary>Gibt die Namen der dem Benutzer zugewiesenen Berechtigungsnamen zurück.</summary>
    public string[] PrivilegeNames => Roles.SelectMany(role => role.PrivilegeNames)
        .Distinct()
        .ToArray();

    /// <summary>
    ///     Gibt die ID der Betriebseinheit zurück, an die Abrechnungslisten gesendet werden sollen.
    /// </summary>
    public int? HouseListBusinessUnitId
    {
        get
        {
            // Without a selected unit there is no target, whatever BusinessUnits holds.
            if (SelectedBusinessUnit == null)
            {
                return null;
            }

            // When no separate house-list unit is set, this falls back to the selected unit's own
            // ID.
            return SelectedBusinessUnit.HouseListBusinessUnit?.Id ?? SelectedBusinessUnit
                .Id;
        }
    }

    public string EffectiveLanr
    {
        get
        {
            if (IsDalverex)
            {
                // A DALVEREX user's own selection is used only while it is still one of the
                // non-empty numbers. Otherwise the first number is used, or null if there is none.
                return Lanrs.Contains(SelectedLanr) ? SelectedLanr : Lanrs.FirstOrDefault();
            }

            // Third-party users take the number from the selected assigned user by the same rule.
            // Without an assigned user the result is null.
            return SelectedAssignedUser?.Lanrs
                .Contains(SelectedAssignedLanr) is true ? SelectedAssignedLanr : SelectedAssignedUser?.Lanrs
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// Non-DALVEREX users get the selected assigned user's ID, or null if no user is selected.
    /// </summary>
    public string EffectiveTelematikId     => !IsDalverex ? SelectedAssignedUser?.TelematikId : TelematikId;

    /// <summary>
    /// The user's own session ID wins whatever IsDalverex is, and the assigned user's ID is only
    /// the fallback.
    /// </summary>
    public string EffectiveMedicSessionId  => MedicSessionId ?? (SelectedAssignedUser?.MedicSessionId);

    public string LicenseDisplayName
    {
        get
        {
            // Third-party users get an empty string, not null.
            if (!IsDalverex)
            {
                return string.Empty;
            }

            var licenses = new List<string>();
            // Every module check uses null-conditional access, so a missing UiConfig or License
            // simply leaves that module out.
            if (UiConfig?.License?.IsModuleBaseActive is true)
            {
                // An expiry less than ten years ahead is shown as a cancellation date. A later or
                // null expiry shows the bare name, because the lifted comparison is false for
                // null.
                if (UiConfig.License.ModuleBaseExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Basis (Kündigung: {UiConfig.License.ModuleBaseExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Basis");
                }
            }

            if (UiConfig?.License?.ModuleAdditionalDoctor is true)
            {
                if (UiConfig.License.ModuleAdditionalDoctorExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Weiterer Arzt (Kündigung: {UiConfig.License.ModuleAdditionalDoctorExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Weiterer Arzt");
                }
            }
                
            if (UiConfig?.License?.IsModuleDentistActive is true)
            {
                if (UiConfig.License.ModuleDentistExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Zahnarzt (Kündigung: {UiConfig.License.ModuleDentistExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Zahnarzt");
                }
            }

            if (UiConfig?.License?.IsModuleDentistGroupActive is true)
            {
                if (UiConfig.License.ModuleDentistGroupExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Zahnarzt Gemeinschaftspraxis (Kündigung: {UiConfig.License.ModuleDentistGroupExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Zahnarzt Gemeinschaftspraxis");
                }
            }
                
            if (UiConfig?.License?.IsModulePsychotherapistActive is true)
            {
                if (UiConfig.License.ModulePsychotherapistExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Psychotherapeut (Kündigung: {UiConfig.License.ModulePsychotherapistExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Psychotherapeut");
                }
            }

            if (UiConfig?.License?.IsModulePsychotherapistGroupActive is true)
            {
                if (UiConfig.License.ModulePsychotherapistGroupExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Psychotherapeutische Gemeinschaftspraxis (Kündigung: {UiConfig.License.ModulePsychotherapistGroupExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Psychotherapeutische Gemeinschaftspraxis");
                }
            }

            if (UiConfig?.License?.ModuleHzv is true)
            {
                if (UiConfig.License.ModuleAdFreeExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"HZV-Modul (Kündigung: {UiConfig.License.ModuleAdFreeExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("HZV-Modul");
                }
            }
            else if (UiConfig?.License?.ModuleAdFree is true && (UiConfig?.License?.IsModuleBaseActive is true ||
                                                                 UiConfig?.License?.IsModuleAdditionalDoctorActive is true))
            {
                if (UiConfig.License.ModuleAdFreeExpiry < DateTime.Now.AddYears(10))
                {
                    licenses.Add($"Werbefrei (Kündigung: {UiConfig.License.ModuleAdFreeExpiry.Value.ToStringInvariant("dd.MM.yyyy")})");
                }
                else
                {
                    licenses.Add("Werbefrei");
                }
            }

            return licenses.AsString(", ");
        }
    }

    public string FacilityName => UiConfig?.Facility?.Name ?? string.Empty;

    /// <summary>Initialisiert eine neue Instanz der <see cref="VosUser" />-Klasse.</summary>
    public GalsavanUser()
    {
        // The default constructor builds an active DALVEREX user with all three collections empty,
        // so PrivilegeNames and the collection bindings work at once.
        IsDalverex = true;
        IsActive = true;
        AssignedUsers = new VosUserCollection();
        Roles = new VosRoleCollection();
        BusinessUnits = new VosBusinessUnitCollection();
    }

    public GalsavanUser(bool isCare)
    {
        // The care constructor leaves IsDalverex false and AssignedUsers and BusinessUnits null.
        // Only Roles is created, which keeps PrivilegeNames usable. IsActive follows isCare.
        IsActive = isCare;
        IsCare = isCare;
        Roles = new VosRoleCollection();
    }

    /// <summary>Stellt sicher, dass der Benutzer in Ordnung ist.</summary>
    public void Wellform()
    {
        // Each field is written back through its setter, so the dependent name and Lanr
        // notifications fire as well.
        UserName      = WellformString(UserName, true, 200);
        Email         = WellformString(Email, true, 200);
        BillingEmail  = WellformString(BillingEmail, true, 200);
        FirstName     = WellformString(FirstName, true, 200);
        PrescriberId  = WellformString(PrescriberId, true, 50);
        LastName      = WellformString(LastName, true, 200);
        Salutation    = WellformString(Salutation, true, 100);
        Title         = WellformString(Title, true, 100);
        Phone         = WellformString(Phone, true, 100);
        Street        = WellformString(Street, true, 200);
        ZipCode       = WellformString(ZipCode, true, 5);
        City          = WellformString(City, true, 200);
        Lanr1         = WellformString(Lanr1, true, 9);
        Lanr2         = WellformString(Lanr2, true, 9);
        Lanr3         = WellformString(Lanr3, true, 9);
        Lanr4         = WellformString(Lanr4, true, 9);
        Lanr5         = WellformString(Lanr5, true, 9);
        TelematikId   = WellformString(TelematikId, true, 200);
        SelectedLanr  = WellformString(SelectedLanr, true, 9);
        SelectedAssignedLanr = WellformString(SelectedAssignedLanr, true, 9);
    }

    /// <summary>Gibt die Arztnummer an der angegebenen Position zurück.</summary>
    /// <remarks>Es gibt bis zu 5 Arztnummern, die wir unterstützen.</remarks>
    public string GetLanr(int index)
    {
        // Positions are 1-based, so 0 or 6 throws IndexOutOfRangeException.
        switch (index)
        {
            case 1:
                return Lanr1;
            case 2:
                return Lanr2;
            case 3:
                return Lanr3;
            case 4:
                return Lanr4;
            case 5:
                return Lanr5;
            default:
                throw new IndexOutOfRangeException();
        }
    }

    /// <summary>Legt die Arztnummer an der angegebenen Position fest.</summary>
    /// <remarks>Es gibt bis zu 5 Arztnummern, die wir unterstützen.</remarks>
    public void SetLanr(int index, string value)
    {
        switch (index)
        {
            case 1:
                Lanr1 = value;
                break;
            case 2:
                Lanr2 = value;
                break;
            case 3:
                Lanr3 = value;
                break;
            case 4:
                Lanr4 = value;
                break;
            case 5:
                Lanr5 = value;
                break;
            default:
                throw new IndexOutOfRangeException();
        }

        // The Lanr setters do not raise LanrCount, so only changes made through this method notify
        // it.
        RaisePropertyChanged("LanrCount");
    }

    /// <summary>Entfernt die Arztnummer an der angegebenen Position, indem alle nachfolgenden Arztnummern verschoben werden.</summary>
    public void RemoveLanr(int index)
    {
        // The index must be 1 to 5. Each later number moves one slot down, then slot 5 is cleared,
        // so removing 2 from A,B,C,D,E gives A,C,D,E,null. The loop stops at 4, so GetLanr is
        // never asked for slot 6.
        for (var i = index; i < 5; i++)
        {
            SetLanr(i, GetLanr(i + 1));
        }

        SetLanr(5, null);
    }

    /// <summary>Überprüft, ob der Benutzer eine der angegebenen Berechtigungen (Privileges) besitzt.</summary>
    public bool HasPrivilege(params string[] names) => names.Any(name => PrivilegeNames.Contains(name));

    /// <summary>Aktualisiere FacilityName manuell</summary>
    public void RefreshFacilityName()
    {
        // FacilityName is computed from UiConfig, and UiConfig's setter does not raise it, so
        // callers refresh it through this method.
        RaisePropertyChanged("FacilityName");
    }
}
