/*
 * Computes page counts from a query's TOTALROWS value and builds the HTML page-navigation bar that
 * goes with them. GetTotalPages runs the given SQL through DBAccess, reads the first row's count
 * and divides it into pages. Pagination turns a current page and a total page count into a list of
 * links. The links call the client-side functions PriviousPage, SelectPage and NextPage. Both
 * methods log any exception and return an empty result (0 or "") instead of throwing.
 */
using System;
using System.Text;
using System.Data;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace SYS.Business
{
    public class CommFuncs
    {
       

        /// <summary>
        /// Hàm dùng để lấy tổng số trang theo nItemsPerPage.
        /// </summary>
        /// <param name="nItemsPerPage"></param>
        /// <param name="strSQL"></param>
        /// <param name="nTotalItems"></param>
        /// <returns></returns>
        public static int GetTotalPages(int nItemsPerPage, string strSQL, ref int nTotalItems)
        {
            try
            {
                int nTotalPages = 0;
                int iTotalItems = 0;
                // nTotalItems is only written once a result comes back, so if the select throws,
                // the caller's value is left unchanged.
                DataSet ds = DBAccess.Select(strSQL);
                        
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The leading "0" makes an empty or DBNull value parse as 0, while "42"
                    // becomes "042" and parses as 42.
                    iTotalItems = int.Parse("0" + ds.Tables[0].Rows[0]["TOTALROWS"]);
                    nTotalItems = iTotalItems;
                }
                else
                {
                    nTotalItems = 0;
                    return 0;
                }
                
                // If nItemsPerPage is 0, this throws DivideByZeroException and the catch returns
                // 0. By then nTotalItems has already been set.
                if ( (iTotalItems% nItemsPerPage) == 0)
                {
                    nTotalPages = iTotalItems/ nItemsPerPage;
                }
                else
                {
                    // This only runs when the division is not exact, so adding 0.5 rounds up. For
                    // example, 25 items at 10 per page gives 2.5 + 0.5 = 3 pages.
                    nTotalPages = (int)Math.Round((float)iTotalItems / nItemsPerPage + 0.5);
                }
                return nTotalPages;
            }
            catch (Exception ec)
            {
                Log.Write("GetTotalPages CommFuncs", ec.Source, ec.Message, ec.StackTrace);
                return 0;
            }
        }

        #region Hàm phân trang không dùng _var_array_multi_key
        /// <summary>
        /// Hàm dùng cho phân trang
        /// </summary>
        /// <param name="nTotalPages"></param>
        /// <param name="nCurPage"></param>
        /// <returns></returns>
        public static string Pagination(int nCurPage, int nTotalPages, string link, int nView)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                int iFromPage = 0;
                int iToPage = 0;
                // A single page or no pages produces an empty string.
                if (nTotalPages > 1)
                {
                    // The window shows at most five pages around the current one, clipped to the
                    // range 1..nTotalPages. For example, page 1 of 10 shows pages 1 to 3.
                    if ((nCurPage - 2) <= 0) iFromPage = 1; else iFromPage = nCurPage - 2;
                    if ((nCurPage + 2) > nTotalPages) iToPage = nTotalPages; else iToPage = nCurPage + 2;
                    sb.Append("<div class=\"pagination\"><ul>");
                    // The previous and next arrows are left out on the first and last page.
                    if (nCurPage > 1)
                    {
                        sb.Append("<li><a href=\"javascript:void(0);\" "
                            + " onclick=\"PriviousPage('" + link + "'," + nView + ");\">«</a></li>");
                    }

                    for (int i = iFromPage; i <= iToPage; i++)
                    {
                        // The current page is shown as a plain span rather than a link.
                        if (nCurPage == i)
                        {
                            sb.Append("<li><span>" + i + "</span></li>");
                        }
                        else
                        {
                            sb.Append("<li><a href=\"javascript:void(0);\""+" onclick=\"SelectPage(" + i + ",'" + link + "'," + nView + ")\">" + i + "</a></li>");
                        }
                    }
                    if (nCurPage < nTotalPages)
                    {
                        sb.Append("<li><a href=\"javascript:void(0);\" "
                            + " onclick=\"NextPage('" + link + "'," + nView + ");\">»</a></li>");
                    }
                    sb.Append("</ul></div>");
                }
                return sb.ToString();
            }
            catch (Exception ec)
            {
                Log.Write("Pagination CommFuncs", ec.Source, ec.Message, ec.StackTrace);
                return "";
            }
        }
        #endregion
    }
}
