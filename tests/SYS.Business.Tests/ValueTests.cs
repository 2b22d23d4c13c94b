/*
 * Covers sequential codes built from LASTVALUE rows, settings and resources looked up by portal
 * and language, user location links, the account mail template, and page counts and pagination
 * HTML from CommFuncs. The code tests show how LastvalueHelper derives the next value from the
 * stored one and when it writes that value back. The mail test loads Model/AccountMail.xml from
 * the output folder.
 */
using System;
using System.IO;
using System.Linq;
using SYS.Model;
using TN.ComLib;
using Xunit;

namespace SYS.Business.Tests
{
    public class ValueTests : DbTest
    {
        [Fact]
        public void SequentialCodesStartAtOneAndCountUpUnlessNotUpdated()
        {
            LASTVALUESEARCHCONDITION invoice = new LASTVALUESEARCHCONDITION { NAME = "HD", TYPE = "INVOICE" };
            // With no stored HD row the first code is HD0001. Passing true stores each result, so
            // the next call gives HD0002. Passing false returns HD0003 without saving it, which
            // leaves HD0002 in the table.
            Assert.Equal("HD0001", LastvalueHelper.GetOne(invoice, true, LASTVALUE_METHOD.Add).VALUE);
            Assert.Equal("HD0002", LastvalueHelper.GetOne(invoice, true, LASTVALUE_METHOD.Add).VALUE);
            Assert.Equal("HD0003", LastvalueHelper.GetOne(invoice, false, LASTVALUE_METHOD.Add).VALUE);
            Assert.Equal("HD0002", CommonHelper<LASTVALUE>.GetOne(invoice).VALUE);
        }

        [Fact]
        public void DatedCodesRestartUnderANewPrefixAndKeepTheirLength()
        {
            string yymm = DateTime.Now.ToString("yyMM");
            CommonHelper<LASTVALUE>.Insert(new LASTVALUE { NAME = "PN", VALUE = "PN00000007" });
            CommonHelper<LASTVALUE>.Insert(new LASTVALUE { NAME = "PX", VALUE = "PX00000007" });
            LASTVALUESEARCHCONDITION pn = new LASTVALUESEARCHCONDITION { NAME = "PN" };
            LASTVALUESEARCHCONDITION px = new LASTVALUESEARCHCONDITION { NAME = "PX" };
            // The stored PN00000007 has no current date prefix, so AddWithYYMM restarts at 0001
            // under PN plus yyMM, and the value stays ten characters (2 + 4 + 4). AddWithYM uses
            // only the two-digit year and pads the counter to six digits (2 + 2 + 6).
            Assert.Equal("PN" + yymm + "0001", LastvalueHelper.GetOne(pn, true, LASTVALUE_METHOD.AddWithYYMM).VALUE);
            Assert.Equal("PN" + yymm + "0002", LastvalueHelper.GetOne(pn, true, LASTVALUE_METHOD.AddWithYYMM).VALUE);
            Assert.Equal("PX" + yymm.Substring(0, 2) + "000001", LastvalueHelper.GetOne(px, true, LASTVALUE_METHOD.AddWithYM).VALUE);
            Assert.Equal("PX" + yymm.Substring(0, 2) + "000002", LastvalueHelper.GetOne(px, true, LASTVALUE_METHOD.AddWithYM).VALUE);
        }

        [Fact]
        public void SettingsAndResourcesAreReadForTheirPortalAndLanguage()
        {
            SettingsHelper.Insert(new SETTINGS { PORTAL_ID = 1, STATUS = 10, CODE = "PAGE_SIZE", LANGUAGE = "vi", VALUE = "20" });
            SettingsHelper.Insert(new SETTINGS { PORTAL_ID = 1, STATUS = 10, CODE = "TITLE", LANGUAGE = "vi", VALUE = "Shop" });
            ResourcesHelper.Insert(new RESOURCES { PORTAL_ID = 1, STATUS = 10, CODE = "HELLO", LANGUAGE = "en", TITLE = "Hello" });
            // GetSetting reads the value for a portal and code and returns the given default when
            // the portal has none. GetSettingInt also falls back to its default when the language
            // differs ("en" against the stored "vi") and when the value "Shop" is not a number.
            Assert.Equal("20", SettingsHelper.GetSetting(1, "PAGE_SIZE"));
            Assert.Equal(20, SettingsHelper.GetSettingInt(1, "PAGE_SIZE"));
            Assert.Equal("none", SettingsHelper.GetSetting(2, "PAGE_SIZE", "none"));
            Assert.Equal(7, SettingsHelper.GetSettingInt(1, "PAGE_SIZE", 7, "en"));
            Assert.Equal(7, SettingsHelper.GetSettingInt(1, "TITLE", 7));
            // The resource is found when "en" is passed. Without a language the default "?" comes
            // back, because the row is stored under "en".
            Assert.Equal("Hello", ResourcesHelper.GetResource(1, "HELLO", "", "en"));
            Assert.Equal("?", ResourcesHelper.GetResource(1, "HELLO", "?"));
        }

        [Fact]
        public void UserLocationsAreAddedReadChangedAndRemoved()
        {
            Assert.Equal(1, UserLocationHelper.InsertUsersLocation(new USERSLOCATION { USERID = "u1", LOCATION_CODE = 3 }));
            UserLocationHelper.InsertUsersLocation(new USERSLOCATION { USERID = "u1", LOCATION_CODE = 4 });
            UserLocationHelper.InsertUsersLocation(new USERSLOCATION { USERID = "u2", LOCATION_CODE = 3 });
            // Only u1's rows come back, in location code order.
            Assert.Equal(new[] { 3, 4 }, UserLocationHelper.GetUsersLocationByID("u1").Select(l => l.LOCATION_CODE));
            Assert.Equal(2, UserLocationHelper.GetUsersLocationByID_DS("u1").Tables[0].Rows.Count);
            Assert.Equal(1, UserLocationHelper.UpdateUsersLocation(new USERSLOCATION { USERID = "u1", LOCATION_CODE = 4 }));
            // Deleting location 3 leaves location 4, which DeleteUsersLocationByUserID then
            // removes, returning 1. With no rows left, both reads return null rather than an empty
            // result.
            Assert.Equal(1, UserLocationHelper.DeleteUsersLocation("u1", "3"));
            Assert.Equal(1, UserLocationHelper.DeleteUsersLocationByUserID("u1"));
            Assert.Null(UserLocationHelper.GetUsersLocationByID("u1"));
            Assert.Null(UserLocationHelper.GetUsersLocationByID_DS("u1"));
        }

        [Fact]
        public void AccountMailIsFilledInTheChosenLanguage()
        {
            string template = Path.Combine(AppContext.BaseDirectory, "Model", "AccountMail.xml");
            USERS user = new USERS { FULL_NAME = "Nguyen An" };
            // Account2MailHtml lowercases "EN", while null or an unknown language such as "fr"
            // falls back to "vi". BODY is BODY1, then BODY2 with [USER_NAME] and [LINK] replaced,
            // then BODY3, BODY4 and NOTE.
            ACCOUNT_MAIL_TEMPLATE mail = UserHelper.Account2MailHtml(user, template, "EN", "/login");
            Assert.Equal("en", mail.LANGUAGE);
            Assert.Equal(mail.BODY1 + mail.BODY2.Replace("[USER_NAME]", "Nguyen An").Replace("[LINK]", "/login") + mail.BODY3 + mail.BODY4 + mail.NOTE, mail.BODY);
            Assert.Contains("href=\"/login\"", mail.BODY);
            Assert.Equal("vi", UserHelper.Account2MailHtml(user, template, null, "/login").LANGUAGE);
            Assert.Equal("vi", UserHelper.Account2MailHtml(user, template, "fr", "/login").LANGUAGE);
        }

        [Fact]
        public void PageCountOfAQueryAndItsPaginationLinks()
        {
            int total = 0;
            // GetTotalPages runs the SQL, reads TOTALROWS and rounds up: 25 rows at 10 per page
            // gives 3 pages.
            Assert.Equal(3, CommFuncs.GetTotalPages(10, "SELECT 25 AS TOTALROWS", ref total));
            Assert.Equal(25, total);
            // The current page renders as a span and other pages as SelectPage links carrying the
            // name and last argument. A NextPage arrow follows when the current page is not the
            // last.
            Assert.Equal("<div class=\"pagination\"><ul><li><span>1</span></li><li><a href=\"javascript:void(0);\" onclick=\"SelectPage(2,'p',1)\">2</a></li>"
                + "<li><a href=\"javascript:void(0);\"  onclick=\"NextPage('p',1);\">»</a></li></ul></div>", CommFuncs.Pagination(1, 2, "p", 1));
        }

        [Fact]
        public void PageCountsRoundUpAndFailToZero()
        {
            int total = 0;
            Assert.Equal(2, CommFuncs.GetTotalPages(10, "SELECT 20 AS TOTALROWS", ref total));
            // A page size of 0 gives 0 pages, and so does a query with no rows, which also resets
            // total to 0.
            Assert.Equal(0, CommFuncs.GetTotalPages(0, "SELECT 20 AS TOTALROWS", ref total));
            Assert.Equal(0, CommFuncs.GetTotalPages(10, "SELECT 1 AS TOTALROWS WHERE 1 = 0", ref total));
            Assert.Equal(0, total);
        }

        [Fact]
        public void PaginationShowsTwoPagesEachSideAndTheCurrentAsText()
        {
            // On page 5 of 9 the links run from page 3 to 7, the current page is plain text, and a
            // PriviousPage link appears. A single page renders as an empty string.
            string html = CommFuncs.Pagination(5, 9, "p", 0);
            Assert.Contains("PriviousPage('p',0)", html);
            Assert.Contains("<li><span>5</span></li>", html);
            Assert.DoesNotContain("SelectPage(5,", html);
            Assert.Contains("SelectPage(3,", html);
            Assert.Contains("SelectPage(7,", html);
            Assert.DoesNotContain("SelectPage(2,", html);
            Assert.DoesNotContain("SelectPage(8,", html);
            Assert.Equal("", CommFuncs.Pagination(1, 1, "p", 0));
        }
    }
}
