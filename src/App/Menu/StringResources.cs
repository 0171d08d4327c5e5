namespace App.Menu
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class StringResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal StringResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("App.Menu.StringResources", typeof(StringResources).Assembly);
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

        internal static string Text01()
        {
            return ResourceManager.GetString(Localization.Strings.cF(), resourceCulture);
        }

        internal static string Text02()
        {
            return ResourceManager.GetString(Localization.Strings.ay(), resourceCulture);
        }

        internal static string Text03()
        {
            return ResourceManager.GetString(Localization.Strings.cf(), resourceCulture);
        }

        internal static string Text04()
        {
            return ResourceManager.GetString(Localization.Strings.cG(), resourceCulture);
        }

        internal static string Text05()
        {
            return ResourceManager.GetString(Localization.Strings.bL(), resourceCulture);
        }

        internal static string Text06()
        {
            return ResourceManager.GetString(Localization.Strings.cg(), resourceCulture);
        }

        internal static string Text07()
        {
            return ResourceManager.GetString(Localization.Strings.cH(), resourceCulture);
        }

        internal static string Text08()
        {
            return ResourceManager.GetString(Localization.Strings.bZ(), resourceCulture);
        }

        internal static string Text09()
        {
            return ResourceManager.GetString(Localization.Strings.BM(), resourceCulture);
        }

        internal static string Text10()
        {
            return ResourceManager.GetString(Localization.Strings.ch(), resourceCulture);
        }

        internal static string Text11()
        {
            return ResourceManager.GetString(Localization.Strings.cI(), resourceCulture);
        }

        internal static string Text12()
        {
            return ResourceManager.GetString(Localization.Strings.ci(), resourceCulture);
        }

        internal static string Text13()
        {
            return ResourceManager.GetString(Localization.Strings.BN(), resourceCulture);
        }

        internal static string Text14()
        {
            return ResourceManager.GetString(Localization.Strings.bm(), resourceCulture);
        }

        internal static string Text15()
        {
            return ResourceManager.GetString(Localization.Strings.cJ(), resourceCulture);
        }

        internal static string Text16()
        {
            return ResourceManager.GetString(Localization.Strings.cj(), resourceCulture);
        }

        internal static string Text17()
        {
            return ResourceManager.GetString(Localization.Strings.cK(), resourceCulture);
        }

        internal static string Text18()
        {
            return ResourceManager.GetString(Localization.Strings.ck(), resourceCulture);
        }

        internal static string Text19()
        {
            return ResourceManager.GetString(Localization.Strings.bj(), resourceCulture);
        }

        internal static string Text20()
        {
            return ResourceManager.GetString(Localization.Strings.cL(), resourceCulture);
        }

        internal static string Text21()
        {
            return ResourceManager.GetString(Localization.Strings.Bu(), resourceCulture);
        }

        internal static string Text22()
        {
            return ResourceManager.GetString(Localization.Strings.cl(), resourceCulture);
        }

        internal static string Text23()
        {
            return ResourceManager.GetString(Localization.Strings.cM(), resourceCulture);
        }

        internal static string Text24()
        {
            return ResourceManager.GetString(Localization.Strings.cm(), resourceCulture);
        }

        internal static string Text25()
        {
            return ResourceManager.GetString(Localization.Strings.Bv(), resourceCulture);
        }

        internal static string Text26()
        {
            return ResourceManager.GetString(Localization.Strings.cN(), resourceCulture);
        }

        internal static string Text27()
        {
            return ResourceManager.GetString(Localization.Strings.cn(), resourceCulture);
        }

        internal static string Text28()
        {
            return ResourceManager.GetString(Localization.Strings.cO(), resourceCulture);
        }

        internal static string Text29()
        {
            return ResourceManager.GetString(Localization.Strings.Ca(), resourceCulture);
        }

        internal static string Text30()
        {
            return ResourceManager.GetString(Localization.Strings.co(), resourceCulture);
        }

        internal static string Text31()
        {
            return ResourceManager.GetString(Localization.Strings.cP(), resourceCulture);
        }

        internal static string Text32()
        {
            return ResourceManager.GetString(Localization.Strings.CC(), resourceCulture);
        }

        internal static string Text33()
        {
            return ResourceManager.GetString(Localization.Strings.Cb(), resourceCulture);
        }

        internal static string Text34()
        {
            return ResourceManager.GetString(Localization.Strings.Bk(), resourceCulture);
        }

        internal static string Text35()
        {
            return ResourceManager.GetString(Localization.Strings.cp(), resourceCulture);
        }

        internal static string Text36()
        {
            return ResourceManager.GetString(Localization.Strings.cQ(), resourceCulture);
        }

        internal static string Text37()
        {
            return ResourceManager.GetString(Localization.Strings.cq(), resourceCulture);
        }

        internal static string Text38()
        {
            return ResourceManager.GetString(Localization.Strings.cR(), resourceCulture);
        }

        internal static string Text39()
        {
            return ResourceManager.GetString(Localization.Strings.cr(), resourceCulture);
        }

        internal static string Text40()
        {
            return ResourceManager.GetString(Localization.Strings.cS(), resourceCulture);
        }

        internal static string Text41()
        {
            return ResourceManager.GetString(Localization.Strings.cs(), resourceCulture);
        }

        internal static string Text42()
        {
            return ResourceManager.GetString(Localization.Strings.cT(), resourceCulture);
        }

        internal static string Text43()
        {
            return ResourceManager.GetString(Localization.Strings.ct(), resourceCulture);
        }

        internal static string Text44()
        {
            return ResourceManager.GetString(Localization.Strings.Be(), resourceCulture);
        }

        internal static string Text45()
        {
            return ResourceManager.GetString(Localization.Strings.cU(), resourceCulture);
        }

        internal static string Text46()
        {
            return ResourceManager.GetString(Localization.Strings.cu(), resourceCulture);
        }

        internal static string Text47()
        {
            return ResourceManager.GetString(Localization.Strings.CQ(), resourceCulture);
        }

        internal static string Text48()
        {
            return ResourceManager.GetString(Localization.Strings.cV(), resourceCulture);
        }

        internal static string Text49()
        {
            return ResourceManager.GetString(Localization.Strings.bh(), resourceCulture);
        }

        internal static string Text50()
        {
            return ResourceManager.GetString(Localization.Strings.Bn(), resourceCulture);
        }

        internal static string Text51()
        {
            return ResourceManager.GetString(Localization.Strings.BL(), resourceCulture);
        }

        internal static string Text52()
        {
            return ResourceManager.GetString(Localization.Strings.CA(), resourceCulture);
        }

        internal static string Text53()
        {
            return ResourceManager.GetString(Localization.Strings.bT(), resourceCulture);
        }

        internal static string Text54()
        {
            return ResourceManager.GetString(Localization.Strings.bs(), resourceCulture);
        }

        internal static string Text55()
        {
            return ResourceManager.GetString(Localization.Strings.bp(), resourceCulture);
        }

        internal static string Text56()
        {
            return ResourceManager.GetString(Localization.Strings.bO(), resourceCulture);
        }

        internal static string Text57()
        {
            return ResourceManager.GetString(Localization.Strings.bR(), resourceCulture);
        }

        internal static string Text58()
        {
            return ResourceManager.GetString(Localization.Strings.bq(), resourceCulture);
        }

        internal static string Text59()
        {
            return ResourceManager.GetString(Localization.Strings.br(), resourceCulture);
        }

        internal static string Text60()
        {
            return ResourceManager.GetString(Localization.Strings.bo(), resourceCulture);
        }

        internal static string Text61()
        {
            return ResourceManager.GetString(Localization.Strings.bP(), resourceCulture);
        }

        internal static string Text62()
        {
            return ResourceManager.GetString(Localization.Strings.bS(), resourceCulture);
        }

        internal static string Text63()
        {
            return ResourceManager.GetString(Localization.Strings.bz(), resourceCulture);
        }

        internal static string Text64()
        {
            return ResourceManager.GetString(Localization.Strings.cv(), resourceCulture);
        }

        internal static string Text65()
        {
            return ResourceManager.GetString(Localization.Strings.Ct(), resourceCulture);
        }

        internal static string Text66()
        {
            return ResourceManager.GetString(Localization.Strings.cW(), resourceCulture);
        }

        internal static string Text67()
        {
            return ResourceManager.GetString(Localization.Strings.cw(), resourceCulture);
        }

        internal static string Text68()
        {
            return ResourceManager.GetString(Localization.Strings.aL(), resourceCulture);
        }

        internal static string Text69()
        {
            return ResourceManager.GetString(Localization.Strings.cX(), resourceCulture);
        }

        internal static string Text70()
        {
            return ResourceManager.GetString(Localization.Strings.cx(), resourceCulture);
        }

        internal static string Text71()
        {
            return ResourceManager.GetString(Localization.Strings.CV(), resourceCulture);
        }

        internal static string Text72()
        {
            return ResourceManager.GetString(Localization.Strings.bK(), resourceCulture);
        }

        internal static string Text73()
        {
            return ResourceManager.GetString(Localization.Strings.cY(), resourceCulture);
        }

        internal static string Text74()
        {
            return ResourceManager.GetString(Localization.Strings.cy(), resourceCulture);
        }

        internal static string Text75()
        {
            return ResourceManager.GetString(Localization.Strings.cZ(), resourceCulture);
        }

        internal static string Text76()
        {
            return ResourceManager.GetString(Localization.Strings.Cw(), resourceCulture);
        }

        internal static string Text77()
        {
            return ResourceManager.GetString(Localization.Strings.bi(), resourceCulture);
        }

        internal static string Text78()
        {
            return ResourceManager.GetString(Localization.Strings.cz(), resourceCulture);
        }

        internal static string Text79()
        {
            return ResourceManager.GetString(Localization.Strings.aZ(), resourceCulture);
        }

        internal static string Text80()
        {
            return ResourceManager.GetString(Localization.Strings.bM(), resourceCulture);
        }

        internal static string Text81()
        {
            return ResourceManager.GetString(Localization.Strings.CB(), resourceCulture);
        }

        internal static string Text82()
        {
            return ResourceManager.GetString(Localization.Strings.DA(), resourceCulture);
        }

        internal static string Text83()
        {
            return ResourceManager.GetString(Localization.Strings.Da(), resourceCulture);
        }
    }
}
