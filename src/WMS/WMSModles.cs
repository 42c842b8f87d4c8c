/*
 * Helpers for showing data in Windows Forms. ExtensionClass maps DataTable rows onto objects by
 * property name, reads optional columns, and switches on the protected DoubleBuffered property of
 * several controls. PubMethods.DoDataGridView rebuilds a grid's columns from a table. Column names
 * may end in "《" and a width: HedSplit strips that suffix and returns the width. The stripped
 * names are looked up together in fldlist in one query, and DoStr takes each caption from that
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DataTransport.Code;

namespace WMS
{
    public static class ExtensionClass
    {
        /// <summary>
        /// Creates one T per row through its parameterless constructor and sets only properties
        /// whose names match a column; extra columns are ignored, and an empty table gives an empty
        /// list.
        /// </summary>
        public static List<T> ToList<T>(this DataTable dt)
        {
            var list = new List<T>();
            if (dt.Rows.Count > 0)
            {
                list.AddRange(dt.Rows.Cast<DataRow>().Select(d =>
                {
                    var t = Activator.CreateInstance<T>();
                    foreach (var p in typeof(T).GetProperties())
                    {
                        if (dt.Columns.Contains(p.Name))
                        {
                            var val = d[p.Name];
                            // DBNull becomes "" for strings, '\0' for char, false for bool and 0
                            // for numbers. A char takes the first character of the value's text,
                            // and numbers are converted to the property's type. Values of other
                            // property types are assigned as they are.
                            if (p.PropertyType == typeof(string) || p.PropertyType == typeof(char)) val = val == DBNull.Value ?
                                    "" : val.ToString();
                            // A char takes the first character of the text, so an empty or DBNull
                            // value gives '\0'.
                            if (p.PropertyType == typeof(char)) val = ((string)val).FirstOrDefault();
                            if (p.PropertyType == typeof(bool))
                            {
                                val = Convert.ToBoolean(val == DBNull.Value ? false : val);
                            }
                            // Values are converted rather than cast, so a string "12" in the
                            // column becomes 12.
                            if (p.PropertyType == typeof(int)) val = Convert.ToInt32(val == DBNull.Value ?
                                     0 : val);
                            if (p.PropertyType == typeof(decimal) || p.PropertyType == typeof(float) ||
                                p.PropertyType == typeof(double)) val = Convert.ChangeType(val == DBNull.Value ? 0.0 : val, p.PropertyType);
                            p.SetValue(t, val, null);
                        }

                    }
                    return t;
                }));
            }
            return list;
        }
        /// <summary>
        /// Returns null both when the column is missing and when its value is DBNull, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public static object TryGet(this DataRow dr, string columnName)
        {
            if (dr.Table.Columns.Contains(columnName))
            {
                return (dr[columnName] == DBNull.Value ? null : dr[columnName]);
            }
            return null;
        }
        

                /// <summary>
        /// 设置datagridview为双缓存
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="setting"></param>
                public static void DoubleBuffered(this DataGridView dgv,bool setting)
        {
            // DoubleBuffered is protected on Control, so it is reached through reflection with
            // NonPublic and Instance flags.
            dgv.GetType().GetProperty("DoubleBuffered",System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).SetValue(dgv, setting,null);       
        }

                public static void DoubleBuffered(this TableLayoutPanel tab, bool setting)
                {
                    tab.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tab, setting,null);
                }

        public static void DoubleBuffered(this TabControl tab, bool setting)
        {
            tab.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tab, setting, null);
        }

    }


    public class PubMethods
    {

        /// <summary>
        /// 获取列头对应的名称
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static DataTable  GetHeaderTitle(string sql)
        {

            // A null or empty query returns null without opening the database, and DoStr then
            // leaves names unchanged.
            if (sql != null && sql != "")//
            {

                IDbAccess  _db = new SqlExec().GetDbAccess();

                DataTable dt = _db.ExecuteDataTable(sql);//检测对象存放器为空，创建查询数据库对象
                return dt;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 返回列的描述
        /// </summary>
        /// <param name="str"></param>
        /// <param name="ds"></param>
        private static void  DoStr(ref string  str,DataTable ds)
        {
            if (ds != null)
            {
                 
                // Quotes in the name are doubled for the filter; the second column (chnname) of
                // the first match becomes the caption, and with no match the name stays as it is.
                DataRow[] dr = ds.Select("fdname='" + str.Replace("'", "''") + "'");
                if (dr.Length>0)
                {
                    str = dr[0][1].ToString().Trim();
                }
            }
        }


        /// <summary>
        /// 返回字段的宽度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static int HedSplit(ref string str)
        {
            // -1 means no width was given. Examples: "qty《80" gives "qty" and 80, "memo《2000"
            // gives -2, "x《abc" gives "x" and -1, and a "《" at position 0 is not treated as a
            // marker.
            int HedWidth = -1;
            if (str == "")
            {
                str = "未定义";
                return HedWidth;
            }
            if (str.LastIndexOf("《") > 0)
            {
                try
                {
                    string[] strs = str.Split('《');
                    if (strs.Length > 1)
                    {
                        string tep = strs[1].Trim();
                        Regex ex = new Regex(@"^(-|\+)?\d+$");
                        if (ex.IsMatch(tep))
                        {
                            HedWidth = Int32.Parse(tep);
                            if(HedWidth>1000)
                            {
                                HedWidth = -2;//采用自动填充列
                            }
                        }
                    }
                    str = strs[0].Trim();
                    return HedWidth;
                }
                catch (Exception ex)
                {
                    throw new Exception( ex.Message ,ex);
                }
            }
            else
            {
                return HedWidth;
            }
            
        }

        public PubMethods()
        { 
        
        }

        /// <summary>
        /// 字段头完成替代修改
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="dtNew"></param>
        public static void DoDataGridView(DataTable dtList,ref DataGridView dtNew )
        {
            try
            {

                // A null table or one without columns is rejected before the grid is touched.
                if ((dtList?.Columns?.Count??0) == 0)
                {
                    throw new Exception("dtvConvert:无效的数据");
                }
                // Old columns are removed first, and the column changes are bracketed by BeginInit
                // and EndInit.
                dtNew.Columns.Clear();
                ((System.ComponentModel.ISupportInitialize)dtNew).BeginInit();
                string sql = "select fdname,chnname from fldlist(nolock) where fdname in (";
                //构建查询描述的sql
                for (int i = 0;i< dtList.Columns.Count;i++)
                {
                    string stl = dtList.Columns[i].ColumnName.Trim();
                    // The width suffix is stripped first so the lookup uses bare names, e.g.
                    // columns "qty《80" and "name" give in ('qty','name').
                    HedSplit(ref stl);
                     sql = sql+"'"+ stl.Replace("'", "''")+"',";                    
                }
                // Removes the trailing comma; the column check above guarantees at least one name
                // in the list.
                sql = sql.Substring(0, sql.Length - 1);
                sql += ")";
                DataTable  dt =GetHeaderTitle(sql);


                //数组
                DataGridViewColumn[] colls= new DataGridViewColumn[dtList.Columns.Count];




                for (int i= 0; i < dtList.Columns.Count; i++)
                {                    
                    string stl = dtList.Columns[i].ColumnName.Trim();
                    string columnName=stl;
                    // columnName keeps the full name so DataPropertyName still binds to the
                    // table's column, while Name and the caption use the stripped name.
                    int width = HedSplit(ref stl);
                    string fname = stl;
                    DoStr(ref stl,dt);
                    //创建列编辑
                    
                    DataGridViewTextBoxColumn tp = new DataGridViewTextBoxColumn();
                    tp.HeaderText = stl;
                    tp.Name = fname;
                    tp.DataPropertyName = columnName;
                    // -2 keeps the column defaults, -1 sets AutoSizeMode to NotSet, 0 hides the
                    // column, and any other value is used as the pixel width.
                    switch (width)
                    {
                        case -2:
                            break;
                        case -1:
                            tp.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            break;
                        case 0:
                            tp.Visible = false;
                            break;
                        default:
                            tp.Width = width;
                            break;
                    }
                    colls[i] = tp;
                }
                dtNew.Columns.AddRange(colls);
                dtNew.AllowUserToAddRows = false;//必须保留编辑空
                 
                ((System.ComponentModel.ISupportInitialize)dtNew).EndInit();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

    }

}
