/*
 * Produces the next value of a named running code stored in a LASTVALUE row. The stored VALUE is a
 * prefix followed by a zero-padded counter. The counter is incremented, and for the dated methods
 * it restarts when the year-and-month or year part of the prefix changes. If no row matches, a new
 * one starting at NAME + "0001" is inserted.
 */
using System;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.DateTime;
using SYS.Model;

namespace SYS.Business
{
    public class LastvalueHelper : CommonHelper<LASTVALUE>
    {
        /// <summary>
        /// When update is false, the next value is returned without being saved. When a row exists,
        /// its ID is used as the key.
        /// </summary>
        public static new LASTVALUE GetOne(Object condition, bool update, LASTVALUE_METHOD method)
        {
            LASTVALUE cModel = CommonHelper<LASTVALUE>.GetOne(condition);
            if (cModel != null)
            {
                string nameNew = cModel.VALUE;
                string name = string.Empty;
                string value = string.Empty;
                decimal valueNew;
                DateTime currentTime = DateTime.Now;

                switch (method)
                {
                        
                    case LASTVALUE_METHOD.Add:
                        name = cModel.NAME;
                        // The remainder after removing NAME is the counter. For example, NAME "HD"
                        // with VALUE "HD0099" gives "0099", which becomes 100 and is padded to
                        // "HD0100". The pad never truncates, so "HD9999" becomes "HD10000".
                        value = nameNew.Replace(name, "");
                        valueNew = decimal.Parse("0" + value) + 1;
                        nameNew = name + valueNew.ToString().PadLeft(value.Length, '0');
                        break;

                    case LASTVALUE_METHOD.AddWithYYMM:
                        name = cModel.NAME + DateTimeConvert.GetDate(currentTime, "yyMM");
                        // A position of 0 means the stored code already carries the current yyMM
                        // prefix, so the counter continues.
                        if (nameNew.IndexOf(name) == 0)
                        {
                            value = nameNew.Replace(name, "");
                            valueNew = decimal.Parse("0" + value) + 1;
                            nameNew = name + valueNew.ToString().PadLeft(value.Length, '0');
                        }
                        else
                        {
                            // On a new period the counter restarts at 1, padded so the code keeps
                            // its old total length. This requires VALUE to be at least as long as
                            // the new prefix, or PadLeft throws.
                            nameNew = name + "1".PadLeft(cModel.VALUE.Length - name.Length, '0');
                        }
                        break;

                    case LASTVALUE_METHOD.AddWithYM:
                        // Only the two-digit year is kept, so this counter restarts once a year
                        // instead of monthly.
                        name = cModel.NAME + DateTimeConvert.GetDate(currentTime, "yyMM").Substring(0, 2);
                        if (nameNew.IndexOf(name) == 0)
                        {
                            value = nameNew.Replace(name, "");
                            valueNew = decimal.Parse("0" + value) + 1;
                            nameNew = name + valueNew.ToString().PadLeft(value.Length, '0');
                        }
                        else
                        {
                            nameNew = name + "1".PadLeft(cModel.VALUE.Length - name.Length, '0');
                        }
                        break;
                }

                cModel.VALUE = nameNew;
                if (update)
                {
                    cModel.UPDATE_DATE = DateTimeConvert.GetDate(currentTime, "yyyyMMddHHmmss");
                    CommonHelper<LASTVALUE>.Update(cModel, "ID", cModel.ID.ToString());
                }
            }
            else
            {
                // The cast requires condition to be a LASTVALUESEARCHCONDITION, or it throws
                // InvalidCastException. The new row is inserted even when update is false.
                LASTVALUESEARCHCONDITION searchCondition = (LASTVALUESEARCHCONDITION)condition;
                cModel = new LASTVALUE();
                cModel.NAME = searchCondition.NAME;
                cModel.TYPE = searchCondition.TYPE;

                cModel.VALUE = searchCondition.NAME + "0001";
                cModel.UPDATE_DATE = DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss");

                //Insert db
                CommonHelper<LASTVALUE>.Insert(cModel);
            }
            return cModel;
        }
    }
}
