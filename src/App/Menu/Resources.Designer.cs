namespace App.Menu
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceStore
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("A.n", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string LocalizedText001()
        {
            return ResourceStore.GetString(Localization.Strings.cF(), resourceCulture);
        }

        internal static string LocalizedText002()
        {
            return ResourceStore.GetString(Localization.Strings.ay(), resourceCulture);
        }

        internal static string LocalizedText003()
        {
            return ResourceStore.GetString(Localization.Strings.cf(), resourceCulture);
        }

        internal static string LocalizedText004()
        {
            return ResourceStore.GetString(Localization.Strings.cG(), resourceCulture);
        }

        internal static string LocalizedText005()
        {
            return ResourceStore.GetString(Localization.Strings.bL(), resourceCulture);
        }

        internal static string LocalizedText006()
        {
            return ResourceStore.GetString(Localization.Strings.cg(), resourceCulture);
        }

        internal static string LocalizedText007()
        {
            return ResourceStore.GetString(Localization.Strings.DB(), resourceCulture);
        }

        internal static string LocalizedText008()
        {
            return ResourceStore.GetString(Localization.Strings.cH(), resourceCulture);
        }

        internal static string LocalizedText009()
        {
            return ResourceStore.GetString(Localization.Strings.bZ(), resourceCulture);
        }

        internal static string LocalizedText010()
        {
            return ResourceStore.GetString(Localization.Strings.BM(), resourceCulture);
        }

        internal static string LocalizedText011()
        {
            return ResourceStore.GetString(Localization.Strings.az(), resourceCulture);
        }

        internal static string LocalizedText012()
        {
            return ResourceStore.GetString(Localization.Strings.ch(), resourceCulture);
        }

        internal static string LocalizedText013()
        {
            return ResourceStore.GetString(Localization.Strings.cI(), resourceCulture);
        }

        internal static string LocalizedText014()
        {
            return ResourceStore.GetString(Localization.Strings.ci(), resourceCulture);
        }

        internal static string LocalizedText015()
        {
            return ResourceStore.GetString(Localization.Strings.by(), resourceCulture);
        }

        internal static string LocalizedText016()
        {
            return ResourceStore.GetString(Localization.Strings.bY(), resourceCulture);
        }

        internal static string LocalizedText017()
        {
            return ResourceStore.GetString(Localization.Strings.BN(), resourceCulture);
        }

        internal static string LocalizedText018()
        {
            return ResourceStore.GetString(Localization.Strings.bm(), resourceCulture);
        }

        internal static string LocalizedText019()
        {
            return ResourceStore.GetString(Localization.Strings.cJ(), resourceCulture);
        }

        internal static string LocalizedText020()
        {
            return ResourceStore.GetString(Localization.Strings.cj(), resourceCulture);
        }

        internal static string LocalizedText021()
        {
            return ResourceStore.GetString(Localization.Strings.cK(), resourceCulture);
        }

        internal static string LocalizedText022()
        {
            return ResourceStore.GetString(Localization.Strings.ck(), resourceCulture);
        }

        internal static string LocalizedText023()
        {
            return ResourceStore.GetString(Localization.Strings.Db(), resourceCulture);
        }

        internal static string LocalizedText024()
        {
            return ResourceStore.GetString(Localization.Strings.bj(), resourceCulture);
        }

        internal static string LocalizedText025()
        {
            return ResourceStore.GetString(Localization.Strings.al(), resourceCulture);
        }

        internal static string LocalizedText026()
        {
            return ResourceStore.GetString(Localization.Strings.cL(), resourceCulture);
        }

        internal static string LocalizedText027()
        {
            return ResourceStore.GetString(Localization.Strings.DC(), resourceCulture);
        }

        internal static string LocalizedText028()
        {
            return ResourceStore.GetString(Localization.Strings.Bu(), resourceCulture);
        }

        internal static string LocalizedText029()
        {
            return ResourceStore.GetString(Localization.Strings.cl(), resourceCulture);
        }

        internal static string LocalizedText030()
        {
            return ResourceStore.GetString(Localization.Strings.cM(), resourceCulture);
        }

        internal static string LocalizedText031()
        {
            return ResourceStore.GetString(Localization.Strings.cm(), resourceCulture);
        }

        internal static string LocalizedText032()
        {
            return ResourceStore.GetString(Localization.Strings.Bv(), resourceCulture);
        }

        internal static string LocalizedText033()
        {
            return ResourceStore.GetString(Localization.Strings.cN(), resourceCulture);
        }

        internal static string LocalizedText034()
        {
            return ResourceStore.GetString(Localization.Strings.Dc(), resourceCulture);
        }

        internal static string LocalizedText035()
        {
            return ResourceStore.GetString(Localization.Strings.DD(), resourceCulture);
        }

        internal static string LocalizedText036()
        {
            return ResourceStore.GetString(Localization.Strings.Bi(), resourceCulture);
        }

        internal static string LocalizedText037()
        {
            return ResourceStore.GetString(Localization.Strings.BI(), resourceCulture);
        }

        internal static string LocalizedText038()
        {
            return ResourceStore.GetString(Localization.Strings.cn(), resourceCulture);
        }

        internal static string LocalizedText039()
        {
            return ResourceStore.GetString(Localization.Strings.cO(), resourceCulture);
        }

        internal static string LocalizedText040()
        {
            return ResourceStore.GetString(Localization.Strings.Dd(), resourceCulture);
        }

        internal static string LocalizedText041()
        {
            return ResourceStore.GetString(Localization.Strings.Ca(), resourceCulture);
        }

        internal static string LocalizedText042()
        {
            return ResourceStore.GetString(Localization.Strings.co(), resourceCulture);
        }

        internal static string LocalizedText043()
        {
            return ResourceStore.GetString(Localization.Strings.cP(), resourceCulture);
        }

        internal static string LocalizedText044()
        {
            return ResourceStore.GetString(Localization.Strings.CC(), resourceCulture);
        }

        internal static string LocalizedText045()
        {
            return ResourceStore.GetString(Localization.Strings.Cb(), resourceCulture);
        }

        internal static string LocalizedText046()
        {
            return ResourceStore.GetString(Localization.Strings.Bk(), resourceCulture);
        }

        internal static string LocalizedText047()
        {
            return ResourceStore.GetString(Localization.Strings.cp(), resourceCulture);
        }

        internal static string LocalizedText048()
        {
            return ResourceStore.GetString(Localization.Strings.cQ(), resourceCulture);
        }

        internal static string LocalizedText049()
        {
            return ResourceStore.GetString(Localization.Strings.cq(), resourceCulture);
        }

        internal static string LocalizedText050()
        {
            return ResourceStore.GetString(Localization.Strings.cR(), resourceCulture);
        }

        internal static string LocalizedText051()
        {
            return ResourceStore.GetString(Localization.Strings.cr(), resourceCulture);
        }

        internal static string LocalizedText052()
        {
            return ResourceStore.GetString(Localization.Strings.aM(), resourceCulture);
        }

        internal static string LocalizedText053()
        {
            return ResourceStore.GetString(Localization.Strings.cS(), resourceCulture);
        }

        internal static string LocalizedText054()
        {
            return ResourceStore.GetString(Localization.Strings.cs(), resourceCulture);
        }

        internal static string LocalizedText055()
        {
            return ResourceStore.GetString(Localization.Strings.DE(), resourceCulture);
        }

        internal static string LocalizedText056()
        {
            return ResourceStore.GetString(Localization.Strings.De(), resourceCulture);
        }

        internal static string LocalizedText057()
        {
            return ResourceStore.GetString(Localization.Strings.DF(), resourceCulture);
        }

        internal static string LocalizedText058()
        {
            return ResourceStore.GetString(Localization.Strings.Df(), resourceCulture);
        }

        internal static string LocalizedText059()
        {
            return ResourceStore.GetString(Localization.Strings.DG(), resourceCulture);
        }

        internal static string LocalizedText060()
        {
            return ResourceStore.GetString(Localization.Strings.cT(), resourceCulture);
        }

        internal static string LocalizedText061()
        {
            return ResourceStore.GetString(Localization.Strings.Dg(), resourceCulture);
        }

        internal static string LocalizedText062()
        {
            return ResourceStore.GetString(Localization.Strings.DH(), resourceCulture);
        }

        internal static string LocalizedText063()
        {
            return ResourceStore.GetString(Localization.Strings.ct(), resourceCulture);
        }

        internal static string LocalizedText064()
        {
            return ResourceStore.GetString(Localization.Strings.Dh(), resourceCulture);
        }

        internal static string LocalizedText065()
        {
            return ResourceStore.GetString(Localization.Strings.Be(), resourceCulture);
        }

        internal static string LocalizedText066()
        {
            return ResourceStore.GetString(Localization.Strings.DI(), resourceCulture);
        }

        internal static string LocalizedText067()
        {
            return ResourceStore.GetString(Localization.Strings.cU(), resourceCulture);
        }

        internal static string LocalizedText068()
        {
            return ResourceStore.GetString(Localization.Strings.Di(), resourceCulture);
        }

        internal static string LocalizedText069()
        {
            return ResourceStore.GetString(Localization.Strings.BD(), resourceCulture);
        }

        internal static string LocalizedText070()
        {
            return ResourceStore.GetString(Localization.Strings.Ba(), resourceCulture);
        }

        internal static string LocalizedText071()
        {
            return ResourceStore.GetString(Localization.Strings.aj(), resourceCulture);
        }

        internal static string LocalizedText072()
        {
            return ResourceStore.GetString(Localization.Strings.cu(), resourceCulture);
        }

        internal static string LocalizedText073()
        {
            return ResourceStore.GetString(Localization.Strings.CQ(), resourceCulture);
        }

        internal static string LocalizedText074()
        {
            return ResourceStore.GetString(Localization.Strings.cV(), resourceCulture);
        }

        internal static string LocalizedText075()
        {
            return ResourceStore.GetString(Localization.Strings.bh(), resourceCulture);
        }

        internal static string LocalizedText076()
        {
            return ResourceStore.GetString(Localization.Strings.Bn(), resourceCulture);
        }

        internal static string LocalizedText077()
        {
            return ResourceStore.GetString(Localization.Strings.BL(), resourceCulture);
        }

        internal static string LocalizedText078()
        {
            return ResourceStore.GetString(Localization.Strings.Ce(), resourceCulture);
        }

        internal static string LocalizedText079()
        {
            return ResourceStore.GetString(Localization.Strings.CA(), resourceCulture);
        }

        internal static string LocalizedText080()
        {
            return ResourceStore.GetString(Localization.Strings.bT(), resourceCulture);
        }

        internal static string LocalizedText081()
        {
            return ResourceStore.GetString(Localization.Strings.bs(), resourceCulture);
        }

        internal static string LocalizedText082()
        {
            return ResourceStore.GetString(Localization.Strings.bQ(), resourceCulture);
        }

        internal static string LocalizedText083()
        {
            return ResourceStore.GetString(Localization.Strings.bp(), resourceCulture);
        }

        internal static string LocalizedText084()
        {
            return ResourceStore.GetString(Localization.Strings.bO(), resourceCulture);
        }

        internal static string LocalizedText085()
        {
            return ResourceStore.GetString(Localization.Strings.bR(), resourceCulture);
        }

        internal static string LocalizedText086()
        {
            return ResourceStore.GetString(Localization.Strings.bq(), resourceCulture);
        }

        internal static string LocalizedText087()
        {
            return ResourceStore.GetString(Localization.Strings.br(), resourceCulture);
        }

        internal static string LocalizedText088()
        {
            return ResourceStore.GetString(Localization.Strings.bo(), resourceCulture);
        }

        internal static string LocalizedText089()
        {
            return ResourceStore.GetString(Localization.Strings.bP(), resourceCulture);
        }

        internal static string LocalizedText090()
        {
            return ResourceStore.GetString(Localization.Strings.bS(), resourceCulture);
        }

        internal static string LocalizedText091()
        {
            return ResourceStore.GetString(Localization.Strings.bz(), resourceCulture);
        }

        internal static string LocalizedText092()
        {
            return ResourceStore.GetString(Localization.Strings.BG(), resourceCulture);
        }

        internal static string LocalizedText093()
        {
            return ResourceStore.GetString(Localization.Strings.DJ(), resourceCulture);
        }

        internal static string LocalizedText094()
        {
            return ResourceStore.GetString(Localization.Strings.Bf(), resourceCulture);
        }

        internal static string LocalizedText095()
        {
            return ResourceStore.GetString(Localization.Strings.BF(), resourceCulture);
        }

        internal static string LocalizedText096()
        {
            return ResourceStore.GetString(Localization.Strings.cv(), resourceCulture);
        }

        internal static string LocalizedText097()
        {
            return ResourceStore.GetString(Localization.Strings.Ct(), resourceCulture);
        }

        internal static string LocalizedText098()
        {
            return ResourceStore.GetString(Localization.Strings.bH(), resourceCulture);
        }

        internal static string LocalizedText099()
        {
            return ResourceStore.GetString(Localization.Strings.cW(), resourceCulture);
        }

        internal static string LocalizedText100()
        {
            return ResourceStore.GetString(Localization.Strings.cw(), resourceCulture);
        }

        internal static string LocalizedText101()
        {
            return ResourceStore.GetString(Localization.Strings.CE(), resourceCulture);
        }

        internal static string LocalizedText102()
        {
            return ResourceStore.GetString(Localization.Strings.aL(), resourceCulture);
        }

        internal static string LocalizedText103()
        {
            return ResourceStore.GetString(Localization.Strings.cX(), resourceCulture);
        }

        internal static string LocalizedText104()
        {
            return ResourceStore.GetString(Localization.Strings.cx(), resourceCulture);
        }

        internal static string LocalizedText105()
        {
            return ResourceStore.GetString(Localization.Strings.bg(), resourceCulture);
        }

        internal static string LocalizedText106()
        {
            return ResourceStore.GetString(Localization.Strings.CV(), resourceCulture);
        }

        internal static string LocalizedText107()
        {
            return ResourceStore.GetString(Localization.Strings.bK(), resourceCulture);
        }

        internal static string LocalizedText108()
        {
            return ResourceStore.GetString(Localization.Strings.cY(), resourceCulture);
        }

        internal static string LocalizedText109()
        {
            return ResourceStore.GetString(Localization.Strings.cy(), resourceCulture);
        }

        internal static string LocalizedText110()
        {
            return ResourceStore.GetString(Localization.Strings.cZ(), resourceCulture);
        }

        internal static string LocalizedText111()
        {
            return ResourceStore.GetString(Localization.Strings.Bh(), resourceCulture);
        }

        internal static string LocalizedText112()
        {
            return ResourceStore.GetString(Localization.Strings.Cw(), resourceCulture);
        }

        internal static string LocalizedText113()
        {
            return ResourceStore.GetString(Localization.Strings.bi(), resourceCulture);
        }

        internal static string LocalizedText114()
        {
            return ResourceStore.GetString(Localization.Strings.cz(), resourceCulture);
        }

        internal static string LocalizedText115()
        {
            return ResourceStore.GetString(Localization.Strings.aZ(), resourceCulture);
        }

        internal static string LocalizedText116()
        {
            return ResourceStore.GetString(Localization.Strings.bM(), resourceCulture);
        }

        internal static string LocalizedText117()
        {
            return ResourceStore.GetString(Localization.Strings.CB(), resourceCulture);
        }

        internal static string LocalizedText118()
        {
            return ResourceStore.GetString(Localization.Strings.DA(), resourceCulture);
        }
    }
}
