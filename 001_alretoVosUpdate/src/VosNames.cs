// Die Jobs nennen Klassen der Update-Bibliothek mit Vos…: es sind die Galsavan…-Klassen.
global using VosUpdate = DalteRen.Update.GalsavanUpdate;
global using VosInstaller = DalteRen.Update.GalsavanInstaller;
global using VosUpdateSystem = DalteRen.Update.GalsavanUpdateSystem;
global using VosProMetaData = DalteRen.DataService.Entities.GalsavanProMetaData;

// Die Tests erreichen die Jobs (internal).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]
