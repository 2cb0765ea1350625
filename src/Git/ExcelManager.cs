/*
 * Reads every worksheet of an .xlsx file with EPPlus into sheet objects. Row 1 gives column names,
 * row 2 gives type codes, and data starts at row 5, where each row becomes a dictionary from
 * column name to a typed value. ExcelLoad must succeed before sheets is read, and ExcelSQL then
 * turns these rows into SQL.
 */
using OfficeOpenXml;
using System.Text;

namespace Server.Git
{
    /// <summary>
    /// One worksheet's parsed contents. variable and type are parallel lists with one entry per
    /// column, in column order.
    /// </summary>
    public class sheet
    {
        public string name
        {
            get; internal set;
        }
        public List<string> variable
        {
            get; internal set;
        }
        public List<string> type
        {
            get; internal set;
        }
        /// <summary>
        /// Keys are 0-based data-row indexes, so worksheet row 5 is key 0.
        /// </summary>
        public Dictionary<long, Dictionary<string, dynamic>> rows
        {
            get; internal set;
        }
    }

    internal class ExcelManager
    {
        public List<sheet> sheets { get; private set; }

        public bool Play()
        {
            return true;
        }
        public bool ExcelLoad(string path)
        {
            try
            {
                // EPPlus needs a license context set before a package is opened.
                ExcelPackage.LicenseContext = LicenseContext.NonCommercial;
                using ExcelPackage excelPackage = new(new FileInfo(path));
                // A fresh list on each load, so sheets from an earlier call are dropped.
                sheets = new List<sheet>();

                for (int i = 0; i < excelPackage.Workbook.Worksheets.Count; i++)
                {
                    var s = excelPackage.Workbook.Worksheets[i];
                    var sheet = new sheet();
                    sheet.name = s.Name;

                    sheet.variable = new List<string>();
                    // Dimension is the used cell range; for example, A1:D9 gives 4 columns and 9
                    // rows.
                    for (int j = 1; j <= s.Dimension.Columns; j++)
                    {
                        sheet.variable.Add(s.Cells[1, j].Text);
                    }

                    sheet.type = new List<string>();
                    for (int j = 1; j <= s.Dimension.Columns; j++)
                    {
                        sheet.type.Add(s.Cells[2, j].Text);
                    }

                    sheet.rows = new Dictionary<long, Dictionary<string, dynamic>>();

                    int index = 0;
                    // Rows 3 and 4 are never read.
                    for (int k = 5; k <= s.Dimension.Rows; k++)
                    {
                        // Every data row gets an entry, even when all its cells are empty.
                        sheet.rows.Add(index, new Dictionary<string, dynamic>());
                        for (int j = 1; j <= s.Dimension.Columns; j++)
                        {
                            // A null cell gets no key in the row dictionary, so readers must treat
                            // a missing name as null.
                            if (s.Cells[k, j].Value == null)
                            {
                                continue; //Nullable or null value Skip
                            }
                            // Type codes 1 to 6 pick string, int, double, bool, DateTime or
                            // StringBuilder, and any other code drops the cell. Two columns with
                            // the same name make Add throw, which ends the load with false.
                            switch (sheet.type[j - 1])
                            {
                                case "1": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<string>()); break;
                                case "2": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<int>()); break;
                                case "3": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<double>()); break;
                                case "4": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<bool>()); break;
                                case "5": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<DateTime>()); break;
                                case "6": sheet.rows[index].Add(sheet.variable[j - 1], s.Cells[k, j].GetValue<StringBuilder>()); break;
                                default:
                                    break;
                            }
                        }

                        index++;
                    }
                    sheets.Add(sheet);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure prints the exception and reports false, and sheets may then hold a
                // partial list.
                Console.WriteLine(ex.ToString());
            }
            return false;
        }
    }
}
