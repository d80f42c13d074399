/*
 * Holds Azure AD B2C sign-in settings as public static fields, builds the authority URLs from
 * them, and adds an iOS keychain group and one numeric constant.
 */
using System;
using Xamarin.Essentials;

namespace Dominoes_Scoring.Features
{
    #region region VwConstants class
    public class VwConstants
    {
        #region Azure AD B2C Coordinates
        public static String Tenant = "soldedex.onmicrosoft.com";
        public static String AzureADB2CHostname = "soldedex.b2clogin.com";
        public static String ClientID = "YOUR_CLIENT_ID";
        public static String PolicySignUpSignIn = "B2C_1_susi";
        public static String PolicyEditProfile = "b2c_1_edit_profile";
        public static String PolicyResetPassword = "b2c_1_reset";
        public static String[] Scopes = { "https://soldedex.onmicrosoft.com/YOUR_CLIENT_ID/read.all" };
        #endregion Azure AD B2C Coordinates

        #region Azure AD B2C Endpoints
        /// <summary>
        /// Static initializers run in textual order, so these must stay below the fields they read.
        /// Each URL is built once, so later changes to a tenant, host or policy field are not
        /// reflected here.
        /// </summary>
        public static String AuthorityBase = $"https://{AzureADB2CHostname}/tfp/{Tenant}/";
        public static String AuthoritySignInSignUp = $"{AuthorityBase}{PolicySignUpSignIn}";
        public static String AuthorityEditProfile = $"{AuthorityBase}{PolicyEditProfile}";
        public static String AuthorityPasswordReset = $"{AuthorityBase}{PolicyResetPassword}";
        #endregion Azure AD B2C Endpoints

        #region IOS Constants
        /// <summary>
        /// Used for iOS KeyChain access
        /// </summary>
        public static String IOSKeyChainGroup = "com.microsoft.adalcache";
        #endregion

        /// <summary>
        /// Unlike the other fields, this one is readonly and cannot be reassigned after
        /// initialization.
        /// </summary>
        public static readonly int BMI_TARGET = 25;
    }

    #endregion
}
