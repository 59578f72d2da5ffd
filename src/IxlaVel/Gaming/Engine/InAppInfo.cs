/*
 * Serializable holder of one ad flag; a new instance has IsShowAds false until SetDefaults sets it
 * to true.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
    #region ==================  INAPPINFO CLASS  =================

    [Serializable]
    public class InAppInfo
    {
        public bool IsShowAds;

        public InAppInfo()
        {

        }

        public void SetDefaults()
        {
            this.IsShowAds = true;
        }
    }

    #endregion
}
