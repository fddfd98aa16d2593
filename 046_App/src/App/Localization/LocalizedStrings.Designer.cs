namespace App.Localization {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizedStrings() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager Resources {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("App.Localization.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   覆盖当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText01() {
            return Resources.GetString("2SQ4BvJJ1j", resourceCulture);
        }

        internal static string LocalizedText02() {
            return Resources.GetString("0Pw4q411Fg", resourceCulture);
        }

        internal static string LocalizedText03() {
            return Resources.GetString("1oH566qca1", resourceCulture);
        }

        internal static string LocalizedText04() {
            return Resources.GetString("1Vu12ml61z", resourceCulture);
        }

        internal static string LocalizedText05() {
            return Resources.GetString("1PT16eX8Tb", resourceCulture);
        }

        internal static string LocalizedText06() {
            return Resources.GetString("4wU1yfQAh3", resourceCulture);
        }

        internal static string LocalizedText07() {
            return Resources.GetString("3P811OVbcD", resourceCulture);
        }

        internal static string LocalizedText08() {
            return Resources.GetString("51V13009xM", resourceCulture);
        }

        internal static string LocalizedText09() {
            return Resources.GetString("0dq1TrXP74", resourceCulture);
        }

        internal static string LocalizedText10() {
            return Resources.GetString("3c019HQXXI", resourceCulture);
        }

        internal static string LocalizedText11() {
            return Resources.GetString("5tw2vyR0z3", resourceCulture);
        }

        internal static string LocalizedText12() {
            return Resources.GetString("28F1R4hQYn", resourceCulture);
        }

        internal static string LocalizedText13() {
            return Resources.GetString("2Et260FBDj", resourceCulture);
        }

        internal static string LocalizedText14() {
            return Resources.GetString("4VR1qT7SRH", resourceCulture);
        }

        internal static string LocalizedText15() {
            return Resources.GetString("4f91aIXK5N", resourceCulture);
        }

        internal static string LocalizedText16() {
            return Resources.GetString("41d1How94b", resourceCulture);
        }

        internal static string LocalizedText17() {
            return Resources.GetString("0fn10Hq30X", resourceCulture);
        }

        internal static string LocalizedText18() {
            return Resources.GetString("5hX3DQ0jGb", resourceCulture);
        }

        internal static string LocalizedText19() {
            return Resources.GetString("12u3ScVRCZ", resourceCulture);
        }

        internal static string LocalizedText20() {
            return Resources.GetString("08B2GQpSxF", resourceCulture);
        }

        internal static string LocalizedText21() {
            return Resources.GetString("43c4FsnoZI", resourceCulture);
        }

        internal static string LocalizedText22() {
            return Resources.GetString("5hhb3Woeh8", resourceCulture);
        }

        internal static string LocalizedText23() {
            return Resources.GetString("1RD04Q2oAH", resourceCulture);
        }

        internal static string LocalizedText24() {
            return Resources.GetString("4t41CVirG7", resourceCulture);
        }

        internal static string LocalizedText25() {
            return Resources.GetString("2Ww3zeNX0W", resourceCulture);
        }
    }
}
