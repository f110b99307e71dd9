namespace DalteRen.Ads {
    /// <summary>
    /// enum for AdZone ids in VOS-Db table dalteren::vosAds and  VOS-Db table dalteren::vosAdVisualAssigns
    /// </summary>
    public enum AdZone {
        Bottom1 = 117,
        Bottom2 = 118,
        /// <summary>
        /// Values are ids stored in the database, not positions: Bottom3 is 120 and Bottom4 is 119,
        /// so never renumber.
        /// </summary>
        Bottom3 = 120,
        Bottom4 = 119,
        Product = 121,
        HwgBottom1 = 110,
        HwgBottom2 = 111,
        HwgBottom3 = 112,
        HwgBottom4 = 113,
        HwgProduct = 114,
        PalliativeBottom1 = 128,
        PalliativeBottom2 = 129,
        PalliativeBottom3 = 130,
        PalliativeBottom4 = 132,
        PalliativeProduct = 131
    }
}
