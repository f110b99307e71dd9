// Die Installer nennen die Update-Systeme VosUpdateSystem: es ist GalsavanUpdateSystem.
global using VosUpdateSystem = DalteRen.Update.GalsavanUpdateSystem;
