namespace App.Menu
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
    internal class Icons
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Icons()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("App.Menu.Icons", typeof(Icons).Assembly);
                    // Keys that differ only in case share one entry, the same blank placeholder.
                    resourceMan.IgnoreCase = true;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap AddToFavoritesButton()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CJ(), resourceCulture);
        }

        internal static Bitmap Image02()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cj(), resourceCulture);
        }

        internal static Bitmap Image03()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CK(), resourceCulture);
        }

        internal static Bitmap Image04()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Ck(), resourceCulture);
        }

        internal static Bitmap BufferingBorder()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CL(), resourceCulture);
        }

        internal static Bitmap TransitioningBorder()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cl(), resourceCulture);
        }

        internal static Bitmap StoppedBorder()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CM(), resourceCulture);
        }

        internal static Bitmap Image08()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.bZ(), resourceCulture);
        }

        internal static Bitmap Image09()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cm(), resourceCulture);
        }

        internal static Bitmap Image10()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CN(), resourceCulture);
        }

        internal static Bitmap Image11()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.bm(), resourceCulture);
        }

        internal static Bitmap Image12()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cn(), resourceCulture);
        }

        internal static Bitmap Image13()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CO(), resourceCulture);
        }

        internal static Bitmap Image14()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Co(), resourceCulture);
        }

        internal static Bitmap Image15()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CP(), resourceCulture);
        }

        internal static Bitmap Image16()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Ca(), resourceCulture);
        }

        internal static Bitmap DefaultFlag()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cp(), resourceCulture);
        }

        internal static Bitmap Image18()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CQ(), resourceCulture);
        }

        internal static Bitmap EmptyStar()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cq(), resourceCulture);
        }

        internal static Bitmap Image20()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CA(), resourceCulture);
        }

        internal static Bitmap Image21()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CR(), resourceCulture);
        }

        internal static Bitmap Image22()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Bo(), resourceCulture);
        }

        internal static Bitmap HoverStar()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cr(), resourceCulture);
        }

        internal static Bitmap PlayOverlay()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CS(), resourceCulture);
        }

        internal static Bitmap PlayingBorder()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cs(), resourceCulture);
        }

        internal static Bitmap Image26()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CT(), resourceCulture);
        }

        internal static Bitmap Image27()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.bz(), resourceCulture);
        }

        internal static Bitmap Image28()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Ct(), resourceCulture);
        }

        internal static Bitmap Image29()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CU(), resourceCulture);
        }

        internal static Bitmap Image30()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cu(), resourceCulture);
        }

        internal static Bitmap Image31()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.bg(), resourceCulture);
        }

        internal static Bitmap Image32()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CV(), resourceCulture);
        }

        internal static Bitmap RatedStar()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cv(), resourceCulture);
        }

        internal static Bitmap StopOverlay()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CW(), resourceCulture);
        }

        internal static Bitmap Image35()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cw(), resourceCulture);
        }

        internal static Bitmap WebsiteButton()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CX(), resourceCulture);
        }

        internal static Bitmap Image37()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cx(), resourceCulture);
        }

        internal static Bitmap Image38()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CY(), resourceCulture);
        }

        internal static Bitmap Image39()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cy(), resourceCulture);
        }

        internal static Bitmap Image40()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.CZ(), resourceCulture);
        }

        internal static Bitmap Image41()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.Cz(), resourceCulture);
        }

        internal static Bitmap Image42()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cA(), resourceCulture);
        }

        internal static Bitmap Image43()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.ca(), resourceCulture);
        }

        internal static Bitmap Image44()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cB(), resourceCulture);
        }

        internal static Bitmap Image45()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cb(), resourceCulture);
        }

        internal static Bitmap Image46()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cC(), resourceCulture);
        }

        internal static Bitmap Image47()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cc(), resourceCulture);
        }

        internal static Bitmap VolumeBall()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.aW(), resourceCulture);
        }

        internal static Bitmap VolumeBallOver()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cD(), resourceCulture);
        }

        internal static Bitmap VolumeBallPressed()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cd(), resourceCulture);
        }

        internal static Bitmap VolumeBar()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.aV(), resourceCulture);
        }

        internal static Bitmap Muted()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.cE(), resourceCulture);
        }

        internal static Bitmap MutedOver()
        {
            return (Bitmap) ResourceManager.GetObject(Localization.Strings.ce(), resourceCulture);
        }

        internal static Bitmap SimilarStations()
        {
            return (Bitmap) ResourceManager.GetObject("SimilarStations", resourceCulture);
        }

        internal static Bitmap RecentStations()
        {
            return (Bitmap) ResourceManager.GetObject("RecentStations", resourceCulture);
        }

        internal static Bitmap AddFavoriteIcon()
        {
            return (Bitmap) ResourceManager.GetObject("AddFavoriteIcon", resourceCulture);
        }

        internal static Bitmap WebsiteIcon()
        {
            return (Bitmap) ResourceManager.GetObject("WebsiteIcon", resourceCulture);
        }

        internal static Bitmap StationButtonBackground()
        {
            return (Bitmap) ResourceManager.GetObject("StationButtonBackground", resourceCulture);
        }

        internal static Bitmap AToZSortIcon()
        {
            return (Bitmap) ResourceManager.GetObject("AToZSortIcon", resourceCulture);
        }

        internal static Bitmap ZToASortIcon()
        {
            return (Bitmap) ResourceManager.GetObject("ZToASortIcon", resourceCulture);
        }

        internal static Bitmap SearchButtonOut()
        {
            return (Bitmap) ResourceManager.GetObject("SearchButtonOut", resourceCulture);
        }

        internal static Bitmap SearchButtonOver()
        {
            return (Bitmap) ResourceManager.GetObject("SearchButtonOver", resourceCulture);
        }

        internal static Bitmap Magnifier()
        {
            return (Bitmap) ResourceManager.GetObject("Magnifier", resourceCulture);
        }

        internal static Bitmap Erase()
        {
            return (Bitmap) ResourceManager.GetObject("Erase", resourceCulture);
        }

        internal static Bitmap Radios()
        {
            return (Bitmap) ResourceManager.GetObject("Radios", resourceCulture);
        }

        internal static Bitmap Favorites()
        {
            return (Bitmap) ResourceManager.GetObject("Favorites", resourceCulture);
        }

        internal static Bitmap Back()
        {
            return (Bitmap) ResourceManager.GetObject("Back", resourceCulture);
        }

        internal static Bitmap XMark()
        {
            return (Bitmap) ResourceManager.GetObject("XMark", resourceCulture);
        }

        internal static Bitmap ExpandArrow()
        {
            return (Bitmap) ResourceManager.GetObject("ExpandArrow", resourceCulture);
        }

        internal static Bitmap CollapseArrow()
        {
            return (Bitmap) ResourceManager.GetObject("CollapseArrow", resourceCulture);
        }

        internal static Bitmap FavoritesIcon()
        {
            return (Bitmap) ResourceManager.GetObject("FavoritesIcon", resourceCulture);
        }

        internal static Bitmap StationsIcon()
        {
            return (Bitmap) ResourceManager.GetObject("StationsIcon", resourceCulture);
        }

        internal static Bitmap StripIcon()
        {
            return (Bitmap) ResourceManager.GetObject("StripIcon", resourceCulture);
        }

        internal static Bitmap OptionsIcon()
        {
            return (Bitmap) ResourceManager.GetObject("OptionsIcon", resourceCulture);
        }

        internal static Bitmap AboutIcon()
        {
            return (Bitmap) ResourceManager.GetObject("AboutIcon", resourceCulture);
        }
    }
}
