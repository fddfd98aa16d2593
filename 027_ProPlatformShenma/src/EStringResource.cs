namespace Pro.PlatformShenma
{
    /// <summary>
    /// The sign-in texts of the Shenma platform module, by key. No text table ships with the program, so each
    /// text is its own key.
    /// </summary>
    public static class EStringResource
    {
        public static class Language
        {
            public static string LoginHelperAccessTokenZero => nameof(LoginHelperAccessTokenZero);
            public static string LoginHelperCheckNetwork => nameof(LoginHelperCheckNetwork);
            public static string LoginHelperClientError => nameof(LoginHelperClientError);
            public static string LoginHelperClientErrorMsg => nameof(LoginHelperClientErrorMsg);
            public static string LoginHelperCookiesGetError => nameof(LoginHelperCookiesGetError);
            public static string LoginHelperFirstGetError => nameof(LoginHelperFirstGetError);
            public static string LoginHelperGetCookiesError => nameof(LoginHelperGetCookiesError);
            public static string LoginHelperGetUserError => nameof(LoginHelperGetUserError);
            public static string LoginHelperImgErrorAuth => nameof(LoginHelperImgErrorAuth);
            public static string LoginHelperInfoGetError => nameof(LoginHelperInfoGetError);
            public static string LoginHelperInfoZeroError => nameof(LoginHelperInfoZeroError);
            public static string LoginHelperLastGetError => nameof(LoginHelperLastGetError);
            public static string LoginHelperLoadGetError => nameof(LoginHelperLoadGetError);
            public static string LoginHelperLoadTokenError => nameof(LoginHelperLoadTokenError);
            public static string LoginHelperNetGetError => nameof(LoginHelperNetGetError);
            public static string LoginHelperOpenAuthorizationUrlError => nameof(LoginHelperOpenAuthorizationUrlError);
            public static string LoginHelperParsError => nameof(LoginHelperParsError);
            public static string LoginHelperPostZeroError => nameof(LoginHelperPostZeroError);
            public static string LoginHelperPostZeroErrorMsg => nameof(LoginHelperPostZeroErrorMsg);
            public static string LoginHelperingError => nameof(LoginHelperingError);
        }
    }
}
