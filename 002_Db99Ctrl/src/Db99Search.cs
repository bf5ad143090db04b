/*
 * Runs stored image searches against an Access database through OLE DB, finding the database file
 * from a registry value or the AccessDatabase setter. Stored queries and their filter rows are
 * loaded into Query and Filter objects, which callers browse by index. RunQuery copies all rows of
 * tblIR into one of two GUID-named scratch tables. It then applies each filter of the chosen query
 * in turn: each step empties the other table, inserts the matching rows from the current one, and
 * swaps the two roles. The rows left after the last filter supply the image paths. One
 * OleDbConnection is shared, and only GetStoredQueries sets its connection string, so RunQuery
 * depends on a database having been loaded first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using Microsoft.Win32;

namespace Db99Ctrl
{
  public class Db99Search
  {
    /// <summary>
    /// Only rows with qryType 2 become queries; other stored queries are never listed.
    /// </summary>
    private const string strDescQuery = "SELECT qryID, qryDesc FROM tblQueryDesc WHERE (qryType=2);";
    private const string strFilterQuery = "SELECT tblQueryFilter.fltType, tblQueryFilter.fltLabel, tblQueryFilter.fltOp, tblQueryFilter.fltValue, tblQueryFilter.fltSQL FROM tblQueryDesc INNER JOIN tblQueryFilter ON tblQueryDesc.qryID = tblQueryFilter.fltQryID WHERE (((tblQueryDesc.qryID)=[tblQueryFilter]![fltQryID]) AND ((tblQueryDesc.qryID)=%ld));";

    /// <summary>
    /// Column list that replaces %1 in the join templates. It follows the column order of
    /// strCreateIRTable, because the INSERT INTO statements give no column list and match columns
    /// by position. DISTINCT collapses the repeated rows a join produces when one image has several
    /// spots, areas, lines or isotherms.
    /// </summary>
    private const string strIRField = "SELECT DISTINCT tblSource.irID, tblSource.irRptID, tblSource.irPath, tblSource.irDate, tblSource.irTime, tblSource.irTitle, tblSource.irMax, tblSource.irMin, tblSource.irCameraType, tblSource.irCameraSerial, tblSource.irCameraLens, tblSource.irCameraFilter, tblSource.irZoom, tblSource.irBarCode1, tblSource.irBarCode2, tblSource.irBarCode3, tblSource.irBarCode4, tblSource.irBarCode5, tblSource.irEmis, tblSource.irDistance, tblSource.irAmb, tblSource.irAtm, tblSource.irTrans, tblSource.irRelHum, tblSource.irRef, tblSource.irSecCnt, tblSource.irDesc, tblSource.irLint1, tblSource.irLint2, tblSource.irDbl1, tblSource.irDbl2, tblSource.irDbl3, tblSource.irDbl4, tblSource.irDbl5 ";

    /// <summary>
    /// In these templates %1 becomes strIRField and %2 becomes a filter's SQL. tblDest and
    /// tblSource are later rewritten to the bracketed scratch table names.
    /// </summary>
    private const string strReport = "INSERT INTO tblDest %1 FROM tblReport, tblSource WHERE (((tblSource.irRptID)=[tblReport]![rptID]) AND (%2));";
    private const string strReportPar = "INSERT INTO tblDest %1 FROM tblReport, tblReportPar, tblReportParLabel, tblSource WHERE (((tblSource.irRptID)=[tblReport]![rptID]) AND ((tblReport.rptID)=[tblReportPar]![rparRptID]) AND ((tblReportParLabel.lblID)=[tblReportPar]![rparLabelID]) AND %2);";
    private const string strItemPar = "INSERT INTO tblDest %1 FROM tblSource, tblIRPar, tblIRParLabel WHERE (((tblSource.irID)=[tblIRPar]![iparIRID]) AND ((tblIRParLabel.lblID)=[tblIRPar]![iparLabelID]) AND %2);";
    /// <summary>
    /// The Image template selects * from the source scratch table, which has the same schema as the
    /// destination. It therefore needs no column list, and only %1 is replaced, with the filter
    /// SQL.
    /// </summary>
    private const string strImage = "INSERT INTO tblDest SELECT * FROM tblSource WHERE ((%1));";
    private const string strSpot = "INSERT INTO tblDest %1 FROM tblSource INNER JOIN tblSpot ON tblSource.irID = tblSpot.spotIRID WHERE (((tblSource.irID)=[tblSpot]![spotIRID]) AND (%2));";
    private const string strArea = "INSERT INTO tblDest %1 FROM tblSource INNER JOIN tblArea ON tblSource.irID = tblArea.areaIRID WHERE (((tblSource.irID)=[tblArea]![areaIRID]) AND (%2));";
    private const string strLine = "INSERT INTO tblDest %1 FROM tblSource INNER JOIN tblLine ON tblSource.irID = tblLine.lineIRID WHERE (((tblSource.irID)=[tblLine]![lineIRID]) AND (%2));";
    private const string strIso = "INSERT INTO tblDest %1 FROM tblSource INNER JOIN tblIso ON tblSource.irID = tblIso.isoIRID WHERE (((tblSource.irID)=[tblIso]![isoIRID]) AND (%2));";

    /// <summary>
    /// Both scratch tables are created from this schema. The copy from tblIR uses SELECT *, so
    /// tblIR is expected to have these columns in this order.
    /// </summary>
    private const string strCreateIRTable = "CREATE TABLE %s (irID INTEGER, irRptID INTEGER, irPath TEXT(255), irDate TEXT(50), irTime TEXT(50), irTitle TEXT(50), irMax DOUBLE, irMin DOUBLE, irCameraType TEXT(50), irCameraSerial TEXT(50), irCameraLens TEXT(50), irCameraFilter TEXT(50), irZoom DOUBLE, irBarCode1 TEXT(32), irBarCode2 TEXT(32), irBarCode3 TEXT(32), irBarCode4 TEXT(32), irBarCode5 TEXT(32), irEmis DOUBLE, irDistance DOUBLE, irAmb DOUBLE, irAtm DOUBLE, irTrans DOUBLE, irRelHum DOUBLE, irRef DOUBLE, irSecCnt DOUBLE, irDesc TEXT(64), irLint1 INTEGER, irLint2 INTEGER, irDbl1 DOUBLE, irDbl2 DOUBLE, irDbl3 DOUBLE, irDbl4 DOUBLE, irDbl5 DOUBLE);";
    private const string strDropTable = "DROP TABLE %s;";
    private const string strEmptyTable = "DELETE * FROM %s;";
    private const string strCopyTable = "INSERT INTO %1 SELECT * FROM %2;";
    /// <summary>
    /// GUID-based names of the two scratch tables for the current RunQuery. DropTempTables drops
    /// them by these names.
    /// </summary>
    private string tempTable1 = String.Empty;
    private string tempTable2 = String.Empty;
    /// <summary>
    /// Current roles of the scratch tables: sourceTable holds the rows matched so far, and
    /// destTable receives the next filter's output. The roles swap after every applied filter.
    /// </summary>
    private string sourceTable = String.Empty;
    private string destTable = String.Empty;

    private const string strGetIRPar = "SELECT tblIRParLabel.lblLabel, tblIRPar.iparValue FROM tblIRPar, tblIRParLabel, tblIR WHERE (((tblIRParLabel.lblID)=[tblIRPar]![iparLabelID]) AND ((tblIR.irID)=[tblIRPar]![iparIRID]) AND ((tblIR.irID)=%ld));";

    /// <summary>
    /// True when the registry key exists, even if the database file it names is missing.
    /// </summary>
    private bool db99Installed = false;
    private const string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"%1\"";
    /// <summary>
    /// Shared by GetStoredQueries and RunQuery. Each method opens it and closes it again in its own
    /// finally block.
    /// </summary>
    OleDbConnection oleDbConnection = new OleDbConnection();

    private string accessDatabase = String.Empty;
    List<Query> queries = new List<Query>();
    List<string> images = new List<string>();

    /// <summary>
    /// When the registry supplies an existing database file, its queries are loaded at once;
    /// otherwise the list stays empty until AccessDatabase is set.
    /// </summary>
    public Db99Search()
    {
      this.db99Installed = CheckIfDb99Installed();
      if (this.accessDatabase.Length > 0)
      {
        GetStoredQueries();
      }
    }

    /// <summary>
    /// The ACCESS database to use
    /// </summary>
    public string AccessDatabase
    {
      get
      {
        return this.accessDatabase;
      }
      // A path that is unchanged or names no existing file is ignored silently. Any other path
      // reloads the whole query list.
      set
      {
        if ((this.accessDatabase != value) && System.IO.File.Exists(value))
        {
          this.accessDatabase = value;
          GetStoredQueries();
        }
      }
    }

    public int NumberOfQueries()
    {
      return this.queries.Count;
    }

    /// <summary>
    /// Out-of-range indexes yield an empty string rather than throwing, and the other index-based
    /// getters below follow the same rule.
    /// </summary>
    public string GetQuery(int index)
    {
      String res = String.Empty;

      if ((index >= 0) && (index < this.queries.Count))
      {
        res = this.queries[index].QueryDescription;
      }
      return res;
    }

    public int NumberOfFilters(int queryIndex)
    {
      int res = 0;
      if ((queryIndex >= 0) && (queryIndex < this.queries.Count))
      {
        res = this.queries[queryIndex].QueryFilters.Count;
      }
      return res;
    }

    public int NumberOfImages()
    {
      return this.images.Count;
    }

    public string GetImageFilename(int imageIndex)
    {
      string res = String.Empty;

      if ((imageIndex >= 0) && (imageIndex < this.images.Count))
      {
        res = this.images[imageIndex] as string;

      }

      return res;
    }

    /// <summary>
    /// Returns the filter's text form, for example type Spot, label "Max", operator "&gt;" and
    /// value "30" gives "Spot Max &gt; 30".
    /// </summary>
    public string GetFilter(int queryIndex, int filterIndex)
    {
      string res = String.Empty;
      if ((queryIndex >= 0) && (queryIndex < this.queries.Count)
          && (filterIndex >= 0) && (filterIndex < this.queries[queryIndex].QueryFilters.Count))
      {
        res = this.queries[queryIndex].QueryFilters[filterIndex].ToString();
      }
      return res;
    }

    public bool IsDb99Installed()
    {
      return this.db99Installed;
    }

    /// <summary>
    /// Returns the number of image paths found. An invalid index or a query with no filters returns
    /// 0 and leaves the previous image list untouched.
    /// </summary>
    public int RunQuery(int queryIndex)
    {
      int filterCount = 0;
      if ((queryIndex >= 0) && (queryIndex < this.queries.Count))
      {
        filterCount = this.queries[queryIndex].QueryFilters.Count;
      }

      if (filterCount == 0)
      {
        return 0;
      }

      // After Open, the table work runs in a try/finally, so the temp tables are dropped and the
      // connection is closed even when an exception occurs.
      oleDbConnection.Open();
      try
      {
        CreateTempTables();

        // Filters are applied in list order, and each one narrows the rows the previous one kept,
        // so together they act as an AND of all conditions.
        foreach (Filter f in this.queries[queryIndex].QueryFilters)
        {
          ApplyImageFilter(f.FilterType, f.FilterSQL);
        }
        // After the final swap, sourceTable holds the last filter's result, or every tblIR row if
        // no filter was applied.
        string sql = "SELECT irPath FROM [" + this.sourceTable + "]";

        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = oleDbConnection;
        cmd.CommandText = sql;
        OleDbDataReader reader = cmd.ExecuteReader();
        // The list is cleared only once the reader has opened, so a failure before this point
        // keeps the old results.
        this.images.Clear();

        while (reader.Read())
        {
          this.images.Add(reader.GetString(0));
        }
        reader.Close();
      }
      finally
      {
        DropTempTables();
        oleDbConnection.Close();
      }

      return this.images.Count;
    }

    /// <summary>
    /// Builds the INSERT statement for one filter and runs it, narrowing sourceTable's rows into
    /// destTable. A filter type with no case leaves strFilter empty, so the filter is skipped and
    /// no swap happens.
    /// </summary>
    private void ApplyImageFilter(FilterType filterType, string filter)
    {
      string strFilter;
      string strCommand;
            string tempStr;
      switch (filterType)
      {
        case FilterType.Report:
          strFilter = strReport;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.ReportProp:
          strFilter = strReportPar;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.Image:
          strFilter = strImage;
          strFilter = strFilter.Replace("%1", filter);
          break;
        case FilterType.TextComment:
          strFilter = strItemPar;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.Spot:
          strFilter = strSpot;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.Area:
          strFilter = strArea;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.Line:
          strFilter = strLine;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        case FilterType.Iso:
          strFilter = strIso;
          strFilter = strFilter.Replace("%1", strIRField);
          strFilter = strFilter.Replace("%2", filter);
          break;
        default:
          strFilter = String.Empty;
          break;
      }

      // Rewrites placeholder table names, including any inside the filter's own SQL. "tblIR." is
      // matched with its dot so names like tblIRPar and tblIRParLabel stay intact, while
      // "tblIR.irTitle" becomes "[<source>].irTitle".
      strFilter = strFilter.Replace("tblDest", "[" + this.destTable + "]");
      strFilter = strFilter.Replace("tblSource", "[" + this.sourceTable + "]");
      strFilter = strFilter.Replace("tblIR.", "[" + this.sourceTable + "].");
      if (strFilter.Length > 0)
      {
        // An emptying or insert that throws is passed on to the caller, and the swap below then
        // does not run.
        OleDbCommand command = new OleDbCommand();
        command.Connection = oleDbConnection;
        // The destination is emptied first because it still holds the rows of an earlier step
        // after the last swap.
        strCommand = strEmptyTable;
        strCommand = strCommand.Replace("%s", "[" + this.destTable + "]");
        command.CommandText = strCommand;
        command.ExecuteNonQuery();
        command.CommandText = strFilter;
        command.ExecuteNonQuery();
        // Swap tables.
        tempStr = this.sourceTable;
        this.sourceTable = this.destTable;
        this.destTable = tempStr;
      }
    }
    /// <summary>
    /// Runs inside RunQuery's open connection. Both tables get fresh names on every run because
    /// dashes in a GUID string are replaced by 'Q'.
    /// </summary>
    private void CreateTempTables()
    {
      string cmd;
      OleDbCommand command = new OleDbCommand();
      command.Connection = oleDbConnection;
      this.tempTable1 = System.Guid.NewGuid().ToString();
      this.tempTable1 = this.tempTable1.Replace("-", "Q");
      this.tempTable2 = System.Guid.NewGuid().ToString();
      this.tempTable2 = this.tempTable2.Replace("-", "Q");
      cmd = strCreateIRTable;
      cmd = cmd.Replace("%s", "[" + this.tempTable1 + "]");
      command.CommandText = cmd;
      command.ExecuteNonQuery();

      cmd = strCreateIRTable;
      cmd = cmd.Replace("%s", "[" + this.tempTable2 + "]");
      command.CommandText = cmd;
      command.ExecuteNonQuery();

      this.sourceTable = this.tempTable1;
      this.destTable = this.tempTable2;

      // Seeds the source table with every row of tblIR, so the first filter starts from all
      // images.
      cmd = strCopyTable;
      cmd = cmd.Replace("%1", "[" + this.sourceTable + "]");
      cmd = cmd.Replace("%2", "tblIR");
      command.CommandText = cmd;
      command.ExecuteNonQuery();
        }
        /// <summary>
        /// Errors are swallowed so RunQuery's finally block still reaches Close. Both drops share
        /// one try block, so a failure on the first also skips the second.
        /// </summary>
        private void DropTempTables()
    {
      try
      {
        string cmd;
        OleDbCommand command = new OleDbCommand();
        command.Connection = oleDbConnection;
        cmd = strDropTable;
        cmd = cmd.Replace("%s", "[" + this.tempTable1 + "]");
        command.CommandText = cmd;
        command.ExecuteNonQuery();

        cmd = strDropTable;
        cmd = cmd.Replace("%s", "[" + this.tempTable2 + "]");
        command.CommandText = cmd;
        command.ExecuteNonQuery();
      }
      catch
      {
            }
        }

    /// <summary>
    /// Errors while loading are swallowed, so the query list can end up empty or only partly
    /// filled. The connection is closed in every case.
    /// </summary>
    private void GetStoredQueries()
    {
      try
      {
        this.queries.Clear();
        string cStr = Db99Search.connectionString;
        // The database path is substituted into the Jet provider string, which then stays on the
        // shared connection for later RunQuery calls.
        cStr = cStr.Replace("%1", this.accessDatabase);
        oleDbConnection.ConnectionString = cStr;
        oleDbConnection.Open();
        OleDbCommand command = new OleDbCommand();
        command.Connection = oleDbConnection;

        command.CommandText = strDescQuery;
        OleDbDataReader reader = command.ExecuteReader();

        Query query;
        while (reader.Read())
        {
          query = new Query(reader.GetInt32(0), reader.GetString(1));
          this.queries.Add(query);
        }
        reader.Close();
        // The filters are read only after the description reader is closed, because the connection
        // serves one reader at a time here.
        foreach (Query q in this.queries)
        {

          command.CommandText = "SELECT * FROM tblQueryFilter WHERE fltQryID = " + q.QueryId.ToString();
          reader = command.ExecuteReader();
          Filter filter;
          // fltType, fltLabel, fltOP, flValue, fltSQL
          while (reader.Read())
          {
            // Columns are read by position: ordinals 2 to 6 are type, label, operator, value and
            // SQL. The integer type is cast straight to FilterType, so a value outside 0–7 becomes
            // an unnamed enum value that ApplyImageFilter skips.
            filter = new Filter(((FilterType)reader.GetInt32(2)), reader.GetString(3), reader.GetString(4), reader.GetString(5), reader.GetString(6));
            q.AddFilter(filter);
          }
          reader.Close();
        }
      }
      catch
      {
      }
      finally
      {
        oleDbConnection.Close();
      }
    }

    /// <summary>
    /// The registry key decides the result. The database path is taken only if its AccessDB value
    /// names an existing file, so a missing or non-string value leaves accessDatabase empty.
    /// </summary>
    private bool CheckIfDb99Installed()
    {
      bool res = false;
      try
      {
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\ThermaCAM Database 99\Connection");
        if (rk != null)
        {
          res = true;
          string dbStr = rk.GetValue("AccessDB") as string;
          if (System.IO.File.Exists(dbStr))
          {
            this.accessDatabase = dbStr;
          }
        }
      }
      catch
      {
      }
      return res;
    }



  }

  /// <summary>
  /// One stored filter row. Only FilterType and FilterSQL drive the search; the label, operator and
  /// value serve only for display through ToString.
  /// </summary>
  internal class Filter
  {
    private FilterType filterType = FilterType.Report;
    private string filterLabel = String.Empty;
    private string filterOperator = String.Empty;
    private string filterValue = String.Empty;
    private string filterSQL = String.Empty;

    public Filter(FilterType filterType, string filterLabel, string filterOperator, string filterValue, string filterSQL)
    {
      this.filterType = filterType;
      this.filterLabel = filterLabel;
      this.filterOperator = filterOperator;
      this.filterValue = filterValue;
      this.filterSQL = filterSQL;
    }

    public FilterType FilterType
    {
      get { return this.filterType; }
      set { this.filterType = value; }
    }

    public string FilerLabel
    {
      get { return this.filterLabel; }
      set { this.filterLabel = value; }
    }

    public string FilterOperator
    {
      get { return this.filterOperator; }
      set { this.filterOperator = value; }
    }

    public string FilterValue
    {
      get { return this.filterValue; }
      set { this.filterValue = value; }
    }

    public string FilterSQL
    {
      get { return this.filterSQL; }
      set { this.filterSQL = value; }
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb = sb.Append(this.filterType.ToString());
      sb = sb.Append(" ");
      sb = sb.Append(this.filterLabel);
      sb = sb.Append(" ");
      sb = sb.Append(this.filterOperator);
      sb = sb.Append(" ");
      sb = sb.Append(this.filterValue);

      return sb.ToString();
    }
  }

  /// <summary>
  /// A stored query: its database id, its description as shown by GetQuery, and its filters in the
  /// order they were read.
  /// </summary>
  internal class Query
  {
    private int queryId = 0;
    private string queryDescription = String.Empty;
    private List<Filter> queryFilters = new List<Filter>();

    public Query(int queryId, string queryDescription)
    {
      this.queryId = queryId;
      this.queryDescription = queryDescription;
    }

    public List<Filter> QueryFilters
    {
      get
      {
        return this.queryFilters;
      }
    }

    public int QueryId
    {
      get { return this.queryId; }
      set { this.queryId = value; }
    }

    public string QueryDescription
    {
      get { return this.queryDescription; }
      set { this.queryDescription = value; }
    }


    public void AddFilter(Filter filter)
    {
      this.queryFilters.Add(filter);
    }

    public override string ToString()
    {
      return this.queryDescription;
    }
  }

  /// <summary>
  /// Members take the values 0 to 7 in declaration order, which is how the integer fltType column
  /// is mapped by the cast in GetStoredQueries.
  /// </summary>
  public enum FilterType
  {
    Report,
    ReportProp,
    Image,
    TextComment,
    Spot,
    Area,
    Line,
    Iso
  }
}
