// Die Benutzerverwaltung nennt ihre Entitäten teils Vos…, teils Galsavan…: es sind dieselben.
global using VosUser = DalteRen.UserManagement.Entities.GalsavanUser;
global using VosUserCollection = DalteRen.UserManagement.Entities.GalsavanUserCollection;
global using VosBusinessUnit = DalteRen.UserManagement.Entities.GalsavanBusinessUnit;
global using VosBusinessUnitCollection = DalteRen.UserManagement.Entities.GalsavanBusinessUnitCollection;
global using VosRoleCollection = DalteRen.UserManagement.Entities.GalsavanRoleCollection;
global using VosHardwareId = DalteRen.UserManagement.Entities.GalsavanHardwareId;
