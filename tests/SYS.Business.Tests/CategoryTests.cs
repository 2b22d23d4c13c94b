/*
 * Tests CategoryHelper and LanguageHelper on rows written through their own Insert methods. The
 * constructor seeds four vi categories forming a tree (roots 10 and 11, 12 under 10, 13 under 12)
 * and one en root, 20; xUnit builds a new instance, and so runs it again, for each Fact. The tests
 * check listing, paging, id strings, tree order, updates and deletes against that data.
 */
using System.Linq;
using SYS.Model;
using Xunit;

namespace SYS.Business.Tests
{
    public class CategoryTests : DbTest
    {
        public CategoryTests()
        {
            CategoryHelper.Insert(new CATEGORIES { CAT_ID = 10, PARENT_ID = 0, LEVEL = 1, SORT_ORDER = 2, LANGUAGE = "vi" });
            CategoryHelper.Insert(new CATEGORIES { CAT_ID = 11, PARENT_ID = 0, LEVEL = 1, SORT_ORDER = 1, LANGUAGE = "vi" });
            CategoryHelper.Insert(new CATEGORIES { CAT_ID = 12, PARENT_ID = 10, LEVEL = 2, SORT_ORDER = 1, LANGUAGE = "vi" });
            CategoryHelper.Insert(new CATEGORIES { CAT_ID = 13, PARENT_ID = 12, LEVEL = 3, SORT_ORDER = 1, LANGUAGE = "vi" });
            CategoryHelper.Insert(new CATEGORIES { CAT_ID = 20, PARENT_ID = 0, LEVEL = 1, SORT_ORDER = 1, LANGUAGE = "en" });
        }

        [Fact]
        public void CategoriesAreListedPagedBuiltIntoATreeChangedAndRemoved()
        {
            CATEGORIESSEARCHCONDITION vi = new CATEGORIESSEARCHCONDITION { LANGUAGE = "vi" };
            // Only the four vi rows match; 20 is en.
            Assert.Equal(4, CategoryHelper.GetList(vi).Count);
            // Page 2 at two per page: in insert order 10, 11, 12, 13, that is 12 and 13.
            Assert.Equal(new[] { 12, 13 }, CategoryHelper.GetList(vi, 2, 2).Select(c => c.CAT_ID));
            Assert.Equal(2, CategoryHelper.GetList(vi, 2).Count);
            Assert.Equal("10|11|12|13", CategoryHelper.GetListCatIds(vi, ""));
            int total = 0;
            // Four rows at three per page round up to two pages, and total receives the row count.
            Assert.Equal(2, CategoryHelper.GetTotalPages(vi, 3, ref total));
            Assert.Equal(4, total);
            Assert.Contains("NextPage('cats',0)", CategoryHelper.Pagination(1, 2, "cats"));
            // Expected tree order puts roots by SORT_ORDER, 11 (1) before 10 (2), each followed by
            // its descendants, so 12 and 13 come after 10.
            Assert.Equal(new[] { 11, 10, 12, 13 }, CategoryHelper.GetCategoryItem(vi).Select(c => c.CAT_ID));
            // The inheritance of 10 lists 10 itself, then its descendants 12 and 13, and leaves
            // out 11.
            Assert.Equal(new[] { 10, 12, 13 }, CategoryHelper.GetListCatInheritance(new CATEGORIESSEARCHCONDITION { CAT_ID = 10, LANGUAGE = "vi" }).Select(c => c.CAT_ID));

            CATEGORIES cat = CategoryHelper.GetOne(new CATEGORIESSEARCHCONDITION { CAT_ID = 12 });
            cat.PARENT_ID = 11;
            Assert.Equal(1, CategoryHelper.Update(cat));
            // Moving 12 under 11 takes its child 13 along, so both now follow 11, and 10 comes
            // last.
            Assert.Equal(new[] { 11, 12, 13, 10 }, CategoryHelper.GetCategoryItem(vi).Select(c => c.CAT_ID));
            Assert.Equal(1, CategoryHelper.Delete("13"));
            Assert.Equal(3, CategoryHelper.GetList(vi).Count);
        }

        [Fact]
        public void CategoryTreeUnderAParentHoldsOnlyItsDescendantsAndIdsNeedACondition()
        {
            // Under PARENT_ID 10 the tree holds 12 and its child 13, but not 10 itself.
            Assert.Equal(new[] { 12, 13 }, CategoryHelper.GetCategoryItem(new CATEGORIESSEARCHCONDITION { PARENT_ID = 10, LANGUAGE = "vi" }).Select(c => c.CAT_ID));
            Assert.Equal("", CategoryHelper.GetListCatIds(null));
            Assert.Equal("20", CategoryHelper.GetListCatIds(new CATEGORIESSEARCHCONDITION { LANGUAGE = "en" }));
        }

        [Fact]
        public void LanguagesAreListedAddedAndChangedInThreeWays()
        {
            Assert.Equal(1, LanguageHelper.Insert(new LANGUAGES { LANGUAGE = "vi" }));
            LanguageHelper.Insert(new LANGUAGES { LANGUAGE = "en" });
            LanguageHelper.Insert(new LANGUAGES { LANGUAGE = "fr" });
            LANGUAGESEARCHCONDITION all = new LANGUAGESEARCHCONDITION();
            Assert.Equal(3, LanguageHelper.GetList(all).Count);
            // Page 2 at two per page out of three rows holds only the third, fr.
            Assert.Equal("fr", LanguageHelper.GetList(all, 2, 2).Single().LANGUAGE);
            Assert.Equal(2, LanguageHelper.GetList(all, 2).Count);

            LANGUAGES en = LanguageHelper.GetOne(new LANGUAGESEARCHCONDITION { LANGUAGE = "en" });
            en.LANGUAGE = "en-US";
            Assert.Equal(1, LanguageHelper.Update(en, new[] { "LANGUAGE" }));
            en.LANGUAGE = "en-GB";
            // Each Update finds the row by the value the step before wrote, en-US and then en-GB,
            // and renames it. The row keeps its place, so the final list reads vi, de, fr.
            Assert.Equal(1, LanguageHelper.Update(en, new[] { "ID" }, "LANGUAGE", "en-US"));
            en.LANGUAGE = "de";
            Assert.Equal(1, LanguageHelper.Update(en, new[] { "LANGUAGE" }, false, "LANGUAGE", "en-GB"));
            Assert.Equal(new[] { "vi", "de", "fr" }, LanguageHelper.GetList(all).Select(l => l.LANGUAGE));
        }
    }
}
