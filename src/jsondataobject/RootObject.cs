/*
 * Plain serializable data classes whose public fields map onto the keys of a configuration
 * document for ads, prompts, crash handling and the store page. RootObject is the top level and
 * holds a list for each section.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace jsondataobject
{
    [Serializable]
    public class ManagingAd
    {
        public string AdType;
        public string BannerType;
        public string InAppCloseAdOn;
        public string CancelScreenAdType;
        /// <summary>
        /// Every setting here is a string, including counts and on/off flags, so callers must parse
        /// values such as InAppCloseCount themselves.
        /// </summary>
        public string InAppCloseCount;
        public string IsShareScreenAdOn;
        public string IsLaunchScreenAdOn;
        public string IsBackgroundScreenAdOn;

    }

    [Serializable]
    public class FanTurningOffOn
    {
        public string FanType;
        public string FanTitle;
        public string FanMessage;
        public string EmotionTitle;
        public string EmotionMessage;
        public string TyporamaTitle;
        public string TyporamaMessage;
    }

  

    [Serializable]
    public class ManagingAppCrash
    {
        public string crashOnShare;
    }

    [Serializable]
    public class ManagingStorePage
    {
        public string StorePageName;
        public string StorePageOption;
    }

    /// <summary>
    /// Each field name has to match its key in the source data exactly for a field-name-based
    /// serializer to fill it.
    /// </summary>
    [Serializable]
    public class RootObject
    {
        public List<AdmobKey> AdmobKey;
        public List<FacebookKey> FacebookKey;
        public List<AppLovinKey> AppLovinKey;
        public List<AppoDeal> AppoDeal;
        public List<ManagingAd> ManagingAd;
        public List<FanTurningOffOn> FanTurningOffOn;
        public List<ManagingAppCrash> ManagingAppCrash;
        public List<ManagingStorePage> ManagingStorePage;
        public List<object> GoatInBox;
    }
}
