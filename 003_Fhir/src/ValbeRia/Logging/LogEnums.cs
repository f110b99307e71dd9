/*
 * Defines the enums that classify log entries by producing application, source module, severity
 * and entry kind. Each member's Description attribute carries a short lowercase tag such as "db"
 * or "warning" beside its name.
 */
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;
using System;
using System.Diagnostics;
using GalsavanFramework;
using ValbeRia.Properties;

namespace ValbeRia.Logging
{
	/// <summary>
	/// Definiert den Typ einer Anwendung, welche Log-Einträge erzeugt.
	/// </summary>
	public enum LogApplicationType
	{
		/// <summary>
		/// Vos is value 0 and therefore the default application type.
		/// </summary>
		[System.ComponentModel.Description("vos")] Vos,
		[System.ComponentModel.Description("pelvalor")] PelvaLor
	}

	/// <summary>
	/// Definiert alle mögliche Ursprünge für Log-Einträge.
	/// Dient ausschließlich zur Identifizierung von Quellen für VoS-relevante Fehlersuche.
	/// </summary>
	public enum LogEntrySource
	{
		/// <summary>
		/// Source values are implicit, so Application is 0 and the default, and UnknownModule is
		/// last at 15.
		/// </summary>
		[System.ComponentModel.Description("app")] Application,
		[System.ComponentModel.Description("cfg")] Configuration,
		[System.ComponentModel.Description("db")] Database,
		[System.ComponentModel.Description("com")] Communication,
		[System.ComponentModel.Description("cache")] Cache,
		[System.ComponentModel.Description("update")] Update,
		[System.ComponentModel.Description("ui")] UI,
		[System.ComponentModel.Description("fhir")] Fhir,
		[System.ComponentModel.Description("easyti")] EasyTI,
		[System.ComponentModel.Description("easyticards")] EasyTICards,
		[System.ComponentModel.Description("updateservice")] UpdateService,
		[System.ComponentModel.Description("eone")] eOne,
		[System.ComponentModel.Description("dalverex")] Dalverex,
		[System.ComponentModel.Description("all")] all,
		[System.ComponentModel.Description("service")] Service,
		[System.ComponentModel.Description("unknown")] UnknownModule
	}

	/// <summary>
	/// Definiert den Schwere-Grad des Log-Eintrages.
	/// </summary>
	public enum LogEntrySeverity
	{
		/// <summary>
		/// Severities are distinct powers of two from 1 to 256, each on its own bit. None of them
		/// is 0, so a default LogEntrySeverity matches no named member.
		/// </summary>
		[System.ComponentModel.Description("critical")] Critical = 1,
		[System.ComponentModel.Description("error")] Error = 2,
		[System.ComponentModel.Description("warning")] Warning = 4,
		[System.ComponentModel.Description("info")] Information = 8,
		[System.ComponentModel.Description("verbose")] Verbose = 16,
		/// <summary>
		/// Info is an alias with value 8, the same as Information, so the two compare equal and
		/// share the "info" tag.
		/// </summary>
		[System.ComponentModel.Description("info")] Info = Information,
		[System.ComponentModel.Description("debug")] Debug = 32,
		[System.ComponentModel.Description("debug2")] Debug2 = 64,
		[System.ComponentModel.Description("debug3")] Debug3 = 128,
		[System.ComponentModel.Description("exception")] Exception = 256
	}

	/// <summary>
	/// Definiert die Art des Log-Eintrages.
	/// </summary>
	public enum LogEntryType
	{
		/// <summary>
		/// Entry kinds number implicitly from 0, which makes Information the default. None and
		/// Default are separate members with values 7 and 8.
		/// </summary>
		[System.ComponentModel.Description("info")] Information,
		[System.ComponentModel.Description("call")] MethodCall,
		[System.ComponentModel.Description("ret")] MethodReturn,
		[System.ComponentModel.Description("throw")] MethodThrows,
		[System.ComponentModel.Description("new")] ObjectCreated,
		[System.ComponentModel.Description("ex")] Exception,
		[System.ComponentModel.Description("st")] StackTrace,
		[System.ComponentModel.Description("none")] None,
		[System.ComponentModel.Description("default")] Default,
		[System.ComponentModel.Description("normal")] Normal
	}}
