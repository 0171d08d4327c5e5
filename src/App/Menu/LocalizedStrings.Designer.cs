#pragma warning disable 1591

namespace App.Menu
{
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LocalizedStrings
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        #region 构造函数
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings()
        {
        }
        #endregion

        #region 属性
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("A.N", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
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
        #endregion
        #region 方法
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCF()
        {
            return ResourceManager.GetString(global::Localization.Strings.cF(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAy()
        {
            return ResourceManager.GetString(global::Localization.Strings.ay(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCf()
        {
            return ResourceManager.GetString(global::Localization.Strings.cf(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCG()
        {
            return ResourceManager.GetString(global::Localization.Strings.cG(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBL()
        {
            return ResourceManager.GetString(global::Localization.Strings.bL(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCg()
        {
            return ResourceManager.GetString(global::Localization.Strings.cg(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDB()
        {
            return ResourceManager.GetString(global::Localization.Strings.DB(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCH()
        {
            return ResourceManager.GetString(global::Localization.Strings.cH(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBZ()
        {
            return ResourceManager.GetString(global::Localization.Strings.bZ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBM()
        {
            return ResourceManager.GetString(global::Localization.Strings.BM(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAz()
        {
            return ResourceManager.GetString(global::Localization.Strings.az(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCh()
        {
            return ResourceManager.GetString(global::Localization.Strings.ch(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCI()
        {
            return ResourceManager.GetString(global::Localization.Strings.cI(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCi()
        {
            return ResourceManager.GetString(global::Localization.Strings.ci(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBy()
        {
            return ResourceManager.GetString(global::Localization.Strings.by(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBY()
        {
            return ResourceManager.GetString(global::Localization.Strings.bY(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBN()
        {
            return ResourceManager.GetString(global::Localization.Strings.BN(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBm()
        {
            return ResourceManager.GetString(global::Localization.Strings.bm(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCJ()
        {
            return ResourceManager.GetString(global::Localization.Strings.cJ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCj()
        {
            return ResourceManager.GetString(global::Localization.Strings.cj(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCK()
        {
            return ResourceManager.GetString(global::Localization.Strings.cK(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCk()
        {
            return ResourceManager.GetString(global::Localization.Strings.ck(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDb()
        {
            return ResourceManager.GetString(global::Localization.Strings.Db(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBj()
        {
            return ResourceManager.GetString(global::Localization.Strings.bj(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAl()
        {
            return ResourceManager.GetString(global::Localization.Strings.al(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCL()
        {
            return ResourceManager.GetString(global::Localization.Strings.cL(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDC()
        {
            return ResourceManager.GetString(global::Localization.Strings.DC(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBu()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bu(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCl()
        {
            return ResourceManager.GetString(global::Localization.Strings.cl(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCM()
        {
            return ResourceManager.GetString(global::Localization.Strings.cM(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCm()
        {
            return ResourceManager.GetString(global::Localization.Strings.cm(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBv()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bv(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCN()
        {
            return ResourceManager.GetString(global::Localization.Strings.cN(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDc()
        {
            return ResourceManager.GetString(global::Localization.Strings.Dc(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDD()
        {
            return ResourceManager.GetString(global::Localization.Strings.DD(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBi()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bi(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBI()
        {
            return ResourceManager.GetString(global::Localization.Strings.BI(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCn()
        {
            return ResourceManager.GetString(global::Localization.Strings.cn(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCO()
        {
            return ResourceManager.GetString(global::Localization.Strings.cO(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDd()
        {
            return ResourceManager.GetString(global::Localization.Strings.Dd(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCa()
        {
            return ResourceManager.GetString(global::Localization.Strings.Ca(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCo()
        {
            return ResourceManager.GetString(global::Localization.Strings.co(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCP()
        {
            return ResourceManager.GetString(global::Localization.Strings.cP(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCC()
        {
            return ResourceManager.GetString(global::Localization.Strings.CC(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCb()
        {
            return ResourceManager.GetString(global::Localization.Strings.Cb(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBk()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bk(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCp()
        {
            return ResourceManager.GetString(global::Localization.Strings.cp(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCQ()
        {
            return ResourceManager.GetString(global::Localization.Strings.cQ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCq()
        {
            return ResourceManager.GetString(global::Localization.Strings.cq(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCR()
        {
            return ResourceManager.GetString(global::Localization.Strings.cR(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCr()
        {
            return ResourceManager.GetString(global::Localization.Strings.cr(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAM()
        {
            return ResourceManager.GetString(global::Localization.Strings.aM(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCS()
        {
            return ResourceManager.GetString(global::Localization.Strings.cS(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCs()
        {
            return ResourceManager.GetString(global::Localization.Strings.cs(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDE()
        {
            return ResourceManager.GetString(global::Localization.Strings.DE(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDe()
        {
            return ResourceManager.GetString(global::Localization.Strings.De(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDF()
        {
            return ResourceManager.GetString(global::Localization.Strings.DF(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDf()
        {
            return ResourceManager.GetString(global::Localization.Strings.Df(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDG()
        {
            return ResourceManager.GetString(global::Localization.Strings.DG(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCT()
        {
            return ResourceManager.GetString(global::Localization.Strings.cT(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDg()
        {
            return ResourceManager.GetString(global::Localization.Strings.Dg(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDH()
        {
            return ResourceManager.GetString(global::Localization.Strings.DH(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCt()
        {
            return ResourceManager.GetString(global::Localization.Strings.ct(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDh()
        {
            return ResourceManager.GetString(global::Localization.Strings.Dh(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBe()
        {
            return ResourceManager.GetString(global::Localization.Strings.Be(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDI()
        {
            return ResourceManager.GetString(global::Localization.Strings.DI(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCU()
        {
            return ResourceManager.GetString(global::Localization.Strings.cU(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDi()
        {
            return ResourceManager.GetString(global::Localization.Strings.Di(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBD()
        {
            return ResourceManager.GetString(global::Localization.Strings.BD(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBa()
        {
            return ResourceManager.GetString(global::Localization.Strings.Ba(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAj()
        {
            return ResourceManager.GetString(global::Localization.Strings.aj(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCu()
        {
            return ResourceManager.GetString(global::Localization.Strings.cu(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCQ2()
        {
            return ResourceManager.GetString(global::Localization.Strings.CQ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCV()
        {
            return ResourceManager.GetString(global::Localization.Strings.cV(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBh2()
        {
            return ResourceManager.GetString(global::Localization.Strings.bh(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBn()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bn(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBL2()
        {
            return ResourceManager.GetString(global::Localization.Strings.BL(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCe()
        {
            return ResourceManager.GetString(global::Localization.Strings.Ce(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCA()
        {
            return ResourceManager.GetString(global::Localization.Strings.CA(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBT()
        {
            return ResourceManager.GetString(global::Localization.Strings.bT(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBs()
        {
            return ResourceManager.GetString(global::Localization.Strings.bs(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBQ()
        {
            return ResourceManager.GetString(global::Localization.Strings.bQ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBp()
        {
            return ResourceManager.GetString(global::Localization.Strings.bp(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBO()
        {
            return ResourceManager.GetString(global::Localization.Strings.bO(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBR()
        {
            return ResourceManager.GetString(global::Localization.Strings.bR(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBq()
        {
            return ResourceManager.GetString(global::Localization.Strings.bq(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBr()
        {
            return ResourceManager.GetString(global::Localization.Strings.br(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBo()
        {
            return ResourceManager.GetString(global::Localization.Strings.bo(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBP()
        {
            return ResourceManager.GetString(global::Localization.Strings.bP(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBS()
        {
            return ResourceManager.GetString(global::Localization.Strings.bS(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBz()
        {
            return ResourceManager.GetString(global::Localization.Strings.bz(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBG()
        {
            return ResourceManager.GetString(global::Localization.Strings.BG(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDJ()
        {
            return ResourceManager.GetString(global::Localization.Strings.DJ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBf()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bf(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBF()
        {
            return ResourceManager.GetString(global::Localization.Strings.BF(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCv()
        {
            return ResourceManager.GetString(global::Localization.Strings.cv(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCt2()
        {
            return ResourceManager.GetString(global::Localization.Strings.Ct(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBH()
        {
            return ResourceManager.GetString(global::Localization.Strings.bH(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCW()
        {
            return ResourceManager.GetString(global::Localization.Strings.cW(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCw()
        {
            return ResourceManager.GetString(global::Localization.Strings.cw(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCE()
        {
            return ResourceManager.GetString(global::Localization.Strings.CE(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAL()
        {
            return ResourceManager.GetString(global::Localization.Strings.aL(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCX()
        {
            return ResourceManager.GetString(global::Localization.Strings.cX(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCx()
        {
            return ResourceManager.GetString(global::Localization.Strings.cx(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBg()
        {
            return ResourceManager.GetString(global::Localization.Strings.bg(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCV2()
        {
            return ResourceManager.GetString(global::Localization.Strings.CV(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBK()
        {
            return ResourceManager.GetString(global::Localization.Strings.bK(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCY()
        {
            return ResourceManager.GetString(global::Localization.Strings.cY(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCy()
        {
            return ResourceManager.GetString(global::Localization.Strings.cy(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCZ()
        {
            return ResourceManager.GetString(global::Localization.Strings.cZ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBh()
        {
            return ResourceManager.GetString(global::Localization.Strings.Bh(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCw2()
        {
            return ResourceManager.GetString(global::Localization.Strings.Cw(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBi2()
        {
            return ResourceManager.GetString(global::Localization.Strings.bi(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCz()
        {
            return ResourceManager.GetString(global::Localization.Strings.cz(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextAZ()
        {
            return ResourceManager.GetString(global::Localization.Strings.aZ(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextBM2()
        {
            return ResourceManager.GetString(global::Localization.Strings.bM(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextCB()
        {
            return ResourceManager.GetString(global::Localization.Strings.CB(), resourceCulture);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal static string LocalizedTextDA()
        {
            return ResourceManager.GetString(global::Localization.Strings.DA(), resourceCulture);
        }
        #endregion
    }
}

#pragma warning restore 1591
