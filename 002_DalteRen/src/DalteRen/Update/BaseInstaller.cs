/*
 * Base for installers: stores the application base path, update system and optional service name
 * given to the constructor, plus a settable temp working path and two download callbacks.
 * Subclasses override Install, whose base body does nothing.
 */
using System;
using DalteRen.Configuration;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO;

namespace DalteRen.Update;

public abstract class BaseInstaller
{
    #region Properties

    /// <summary>Ruft den Basis-Anwendungspfad ab</summary>
    public string ApplicationBasePath
    {
        get => _ApplicationBasePath;
        private set => _ApplicationBasePath = value;
    }

    public VosUpdateSystem System
    {
        get => _System;
        private set => _System = value;
    }

    /// <summary>
    /// Plain public fields rather than properties; they stay null until a caller assigns them.
    /// </summary>
    public TransferCallback DownloadProgressCallback;
    public Action DownloadCompleteCallback;
    #endregion

    #region Public Methods
    protected BaseInstaller(string applicationBasePath, VosUpdateSystem system, string serviceName = "")
    {
        ApplicationBasePath = applicationBasePath;
        System = system;
        ServiceName = serviceName;
    }

    /// <summary>
    /// Subclasses without an override inherit this no-op.
    /// </summary>
    public virtual void Install(string version, UpdateBranch branch, string downloadFilePath = null) { }
    #endregion
    #region Properties
    private string _ApplicationBasePath;
    private VosUpdateSystem _System;
    private string _TempWorkingPath;
    private string _ServiceName;
    /// <summary>
    /// The constructor never sets this, so it is null until assigned from outside.
    /// </summary>
    public string TempWorkingPath
    {
        get => _TempWorkingPath;
        set => _TempWorkingPath = value;
    }

    public string ServiceName
    {
        get => _ServiceName;
        private set => _ServiceName = value;
    }
    #endregion
}
