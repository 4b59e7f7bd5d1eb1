/*
 * Checks that AlririoLib takes the machine's brand from the Brand value under the registry key
 * below, and that the brand puts its own title into the multi-user message. BrandFromRegistry sets
 * or removes that value, builds the brand object, then puts the earlier value back.
 */
using Microsoft.Win32;
using Xunit;
using AlririoLib.Brand_Class;
using AlririoLib.ENUM;
using AlririoLib.TextResource;

namespace NorlaRia.Tests
{
    /// <summary>
    /// AlririoLib's rules that start-up rests on: the brand the machine names in the registry, and
    /// the brand's product title in the texts.
    /// </summary>
    public class AlririoLibTests
    {
        private const string REG_PATH_FRAMEWORK = "SOFTWARE\\OEM\\Recovery Management\\Framework";

        /// <summary>
        /// CreateSubKey opens the key for writing and creates it if it is absent. The brand object
        /// is built while the test value is in place, and the finally block then restores the
        /// earlier value or removes it.
        /// </summary>
        private static CBrandBase BrandFromRegistry(string szBrand)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(REG_PATH_FRAMEWORK);
            object oldValue = key.GetValue("Brand");
            try
            {
                // A null value removes Brand, so the missing-value case is tested. Passing false
                // keeps DeleteValue from throwing when the value is already absent.
                if (szBrand == null)
                    key.DeleteValue("Brand", false);
                else
                    key.SetValue("Brand", szBrand);
                // GetBrandFnObj runs inside the try, so it reads the test value before finally
                // restores the old one.
                return CBrandBase.GetBrandFnObj(0);
            }
            finally
            {
                if (oldValue == null)
                    key.DeleteValue("Brand", false);
                else
                    key.SetValue("Brand", oldValue);
                key.Close();
            }
        }

        /// <summary>
        /// An unknown name and a missing value both fall back to TELMETIX.
        /// </summary>
        [Theory]
        [InlineData("gateway", PLATFORM_BRAND.PLATFORM_BRAND_GATE)]
        [InlineData("PELRAVO", PLATFORM_BRAND.PLATFORM_BRAND_PELRAVO)]
        [InlineData("NoSuchBrand", PLATFORM_BRAND.PLATFORM_BRAND_TELMETIX)]
        [InlineData(null, PLATFORM_BRAND.PLATFORM_BRAND_TELMETIX)]
        public void BrandIsReadFromTheRegistry(string szRegistryValue, PLATFORM_BRAND expected)
        {
            Assert.Equal(expected, BrandFromRegistry(szRegistryValue).GetBrandValue);
        }

        [Fact]
        public void MultiUserMessageNamesTheBrandsProduct()
        {
            CBrandBase brand = BrandFromRegistry("GATEWAY");

            string szMsg = brand.ReplaceAcereRecoveryWording(MyTextResource.ForbidMultiUser);

            Assert.Contains(brand.m_szTitle, szMsg);
            Assert.DoesNotContain("Alririo", szMsg);
        }
    }
}
