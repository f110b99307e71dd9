using System.ComponentModel;

namespace DalteRen.Configuration {
    /// <summary>
    /// Available update branches
    /// enum value equals to name of the branch
    /// </summary>
    public enum UpdateBranch {
        /// <summary>
        /// the release branch (production)
        /// </summary>
        [Description("release")]
        Release,
        /// <summary>
        /// the release candiate branch
        /// </summary>
        [Description("rc")]
        ReleaseCandidate,
        /// <summary>
        /// the standard dvelopment branch
        /// </summary>
        [Description("dev")]
        Development,
        /// <summary>
        /// the stable testing branch that should not be ntoifies staff members
        /// </summary>
        [Description("test")]
        Test,
        /// <summary>
        /// the pro stable testing branch that should not be ntoifies staff members
        /// </summary>
        [Description("testrelease")]
        TestRelease,
        /// <summary>
        /// the partner remote developers branch
        /// </summary>
        [Description("devpartner")]
        DevelopmentPartner
    }
}
