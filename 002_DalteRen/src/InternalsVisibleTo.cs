// Die Tests erreichen die internen Klassen (Benutzerverwaltung: Modell und Db-Entitäten).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]
