/*
 * Stores and reads game item records and level and status tables in one SQLite database file
 * through a single shared connection. The constructor picks the file path and calls
 * ConnectDatabase, which goes through CreateDatabase to build the connection, create the file and
 * folder if they are missing, and ensure the iteminfo table exists. The status_point,
 * status_point_weight and job_level_status_weight tables are created only when their Create
 * methods are called. Each data method opens the shared connection if it is not open, runs one
 * statement, and closes the connection again. Errors are caught inside each method and turned into
 * a default return value: false, 0 or an empty or default object.
 */
using RagDoram;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace RagDoram
{
    /// <summary>
    /// Holds the file path and connection that every method uses. After a call returns, the
    /// connection is closed, so the next call reopens it.
    /// </summary>
    class SQLiteWrapHelper
    {
        /// <summary>
        /// Set by the constructor and again by CreateDatabase; CreateDatabase and ConnectDatabase
        /// read it.
        /// </summary>
        string DatabaseFilePath      = String.Empty;
        /// <summary>
        /// Prepended to DatabaseFilePath to form the connection string, e.g. C:\app\_data\data.db
        /// becomes "Data Source=C:\app\_data\data.db".
        /// </summary>
        const string ConnectionPrefixString = "Data Source=";

        /// <summary>
        /// Stays null until CreateDatabase assigns it, and every query method dereferences it, so
        /// construction must reach CreateDatabase before any other call.
        /// </summary>
        SQLiteConnection DatabaseConnection = null;

        /// <summary>
        /// A null or empty path falls back to _data\data.db beside the entry assembly. Any
        /// exception while choosing the path or connecting is swallowed, so construction itself
        /// does not throw.
        /// </summary>
        public SQLiteWrapHelper(string dbFilePath)
        {
            try
            {
                // IsNullOrEmpty treats null and "" alike. Both take the default path, built with a
                // backslash separator.
                if (String.IsNullOrEmpty(dbFilePath) == true)
                {
                    this.DatabaseFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\data.db";
                }
                else
                {
                    this.DatabaseFilePath = dbFilePath;
                }
                // Runs CreateDatabase for the chosen path, so after construction the file exists,
                // the iteminfo table exists, and the connection is closed again.
                this.ConnectDatabase();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Chooses the path with the same default as the constructor. It then replaces
        /// DatabaseConnection with a new connection to that file, makes the folder and file if
        /// missing, and ensures the iteminfo table. Errors are swallowed, so a caller cannot tell
        /// from this method whether it succeeded.
        /// </summary>
        public void CreateDatabase(string dbFilePath)
        {
            try
            {

                if (String.IsNullOrEmpty(dbFilePath) == true)
                {
                    this.DatabaseFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\data.db";
                }
                else
                {
                    this.DatabaseFilePath = dbFilePath;
                }
                // The connection follows the chosen file, so the table below is made in it.
                this.DatabaseConnection = new SQLiteConnection(ConnectionPrefixString + this.DatabaseFilePath);
                // An existing file is left as it is, so data already in it is kept. Only a missing
                // file gets created.
                if ((String.IsNullOrEmpty(this.DatabaseFilePath) == false) && (File.Exists(this.DatabaseFilePath) == false))
                {
                    // CreateFile needs the parent folder to exist, so the _data folder is made
                    // first on a fresh install.
                    if (Directory.Exists(Path.GetDirectoryName(this.DatabaseFilePath)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(this.DatabaseFilePath));
                    }
                    // Writes an empty database file. The table is added by the next call through
                    // the connection built above.
                    SQLiteConnection.CreateFile(this.DatabaseFilePath);
                }
                // Opens the new connection, runs CREATE TABLE IF NOT EXISTS for iteminfo, and
                // closes it. The return count is ignored here.
                this.CreateItemInfoTable();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns false only when no path is set or an exception escapes CreateDatabase; since
        /// CreateDatabase catches its own errors, a non-empty path yields true even if opening the
        /// file failed.
        /// </summary>
        public bool ConnectDatabase()
        {
            bool bRes = true;
            try
            {
                if (String.IsNullOrEmpty(this.DatabaseFilePath) == false)
                {
                    // CreateDatabase builds the connection for this file. Connecting also creates
                    // the file and the iteminfo table when they are missing. That makes a first
                    // run against an empty folder work.
                    this.CreateDatabase(this.DatabaseFilePath);
                }
                else
                {
                    // Without a path there is nothing to connect to. DatabaseConnection is left as
                    // it was.
                    bRes = false;
                }
            }
            catch (Exception ex)
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Returns whatever ExecuteNonQuery reports for the CREATE statement, or 0 if an exception
        /// is caught, so the value does not show whether the table was new.
        /// </summary>
        public int CreateItemInfoTable()
        {
            int iRes = 0;
            try
            {
                // The connection may already be open if a caller opened it. It is only opened when
                // needed, because calling Open on an open connection throws.
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                // ItemID is INTEGER PRIMARY KEY, so it is the table's row key and must be unique.
                // Every other column is text, even those holding numbers, and each allows NULL.
                iRes = new SQLiteCommand("CREATE TABLE IF NOT EXISTS iteminfo (ItemID INTEGER PRIMARY KEY, ItemName NVARCHAR(50) NULL, ItemWeight NVARCHAR(50) NULL, ItemPrice NVARCHAR(50) NULL, ItemCategory NVARCHAR(50) NULL, ItemSlotCount NVARCHAR(50) NULL, ItemDefense NVARCHAR(50) NULL , ItemAttack NVARCHAR(50) NULL , ItemRequireLevel NVARCHAR(50) NULL, ItemRequireClass NVARCHAR(50) NULL , ItemLevel NVARCHAR(50) NULL, ItemSetInfo NVARCHAR(50) NULL, ItemAffix NVARCHAR(50) NULL, ItemPosition NVARCHAR(50) NULL, ItemDetail NVARCHAR(2048) NULL, DropMonsterList NVARCHAR(1024) NULL, ItemType NVARCHAR(50) NULL, ItemImageUrl NVARCHAR(1024) NULL);", this.DatabaseConnection).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                iRes = 0;
            }

            // Runs after both success and failure, so the connection is closed again whether or
            // not the statement threw.
            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return iRes;
        }


        /// <summary>
        /// Creates a table of level ranges keyed by MinLevelBoundary; returns ExecuteNonQuery's
        /// result or 0 on error, like CreateItemInfoTable.
        /// </summary>
        public int CreateStatusPointTable()
        {
            int iRes = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                // MinLevelBoundary is the primary key, so two ranges cannot start at the same
                // level. All three columns are NOT NULL integers.
                iRes = new SQLiteCommand("CREATE TABLE IF NOT EXISTS status_point (MinLevelBoundary INTEGER PRIMARY KEY NOT NULL, MaxLevelBoundary INTEGER NOT NULL, StatusPoint INTEGER NOT NULL);", this.DatabaseConnection).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                iRes = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return iRes;
        }

        /// <summary>
        /// Creates the status-range table read by SelectStatusPointWeightInfo. It returns
        /// ExecuteNonQuery's result, or 0 on error.
        /// </summary>
        public int CreateStatusPointWeightTable()
        {
            int iRes = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                // MinStatusBoundary is the primary key, so each lower boundary may appear once.
                iRes = new SQLiteCommand("CREATE TABLE IF NOT EXISTS status_point_weight (MinStatusBoundary INTEGER PRIMARY KEY NOT NULL, MaxStatusBoundary INTEGER NOT NULL, StatusPointWeight INTEGER NOT NULL);", this.DatabaseConnection).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                iRes = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return iRes;
        }

        /// <summary>
        /// Creates the per-class, per-level table of six stat weights that
        /// InsertJobLevelStatusWeightInfo fills and SelectJobLevelStatusWeightCount counts.
        /// </summary>
        public int CreateJobLevelStatusWeightTable()
        {
            int iRes = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                // The composite key (ClassType, BaseLevel) allows one row per level for each
                // class. Class 1 may have levels 1..99, while a second row for (1, 5) is refused.
                iRes = new SQLiteCommand("CREATE TABLE IF NOT EXISTS job_level_status_weight (ClassType INTEGER NOT NULL, BaseLevel INTEGER NOT NULL, statusStr INTEGER NOT NULL, statusAgi INTEGER NOT NULL, statusVit INTEGER NOT NULL, statusInt INTEGER NOT NULL, statusDex INTEGER NOT NULL, statusLuk INTEGER NOT NULL, PRIMARY KEY (ClassType, BaseLevel));", this.DatabaseConnection).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                iRes = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return iRes;
        }

        /// <summary>
        /// Adds one status_point row from the given info. It returns true unless an exception is
        /// caught. The status_point table must already exist through CreateStatusPointTable, or the
        /// insert throws and false is returned.
        /// </summary>
        public bool InsertStatusPointInfo(GlobalRagInfo.RagStatusPointInfo info)
        {
            bool bSuccess = true;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                // Values go in as bound parameters, so the three numbers are never spliced into
                // the SQL text.
                var cmd = new SQLiteCommand("INSERT INTO status_point(MinLevelBoundary,MaxLevelBoundary,StatusPoint) VALUES(@MinLevelBoundary,@MaxLevelBoundary,@StatusPoint);", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@MinLevelBoundary", info.MinLevelBoundary);
                cmd.Parameters.AddWithValue("@MaxLevelBoundary", info.MaxLevelBoundary);
                cmd.Parameters.AddWithValue("@StatusPoint", info.StatusPoint);
                // A failed insert, such as a duplicate MinLevelBoundary, is caught here, and the
                // method returns false.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bSuccess = false;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return bSuccess;
        }

        /// <summary>
        /// Adds one status_point_weight row. It returns false if the insert throws, for example
        /// when CreateStatusPointWeightTable has not been run.
        /// </summary>
        public bool InsertStatusPointWeightInfo(GlobalRagInfo.RagStatusPointWeightInfo info)
        {
            bool bSuccess = true;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                var cmd = new SQLiteCommand("INSERT INTO status_point_weight(MinStatusBoundary,MaxStatusBoundary,StatusPointWeight) VALUES(@MinStatusBoundary,@MaxStatusBoundary,@StatusPointWeight);", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@MinStatusBoundary", info.MinStatusBoundary);
                cmd.Parameters.AddWithValue("@MaxStatusBoundary", info.MaxStatusBoundary);
                cmd.Parameters.AddWithValue("@StatusPointWeight", info.StatusPointWeight);
                // A failed insert, such as a duplicate MinStatusBoundary, is caught here, and the
                // method returns false.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bSuccess = false;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return bSuccess;
        }


        /// <summary>
        /// Reads every status_point row into a list. It returns an empty list when the table is
        /// empty, missing or unreadable, so callers cannot tell those cases apart.
        /// </summary>
        public List<GlobalRagInfo.RagStatusPointInfo> SelectStatusPointInfo()
        {
            List<GlobalRagInfo.RagStatusPointInfo> lstStatusPointInfo = new List<GlobalRagInfo.RagStatusPointInfo>();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }


                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM status_point", this.DatabaseConnection);


                DataTable dt = new DataTable();
                SQLiteDataReader rd = cmd.ExecuteReader();
                // DataTable.Load copies all rows out of the reader, so the later JSON conversion
                // works from the table and not the reader.
                dt.Load(rd);
                if (dt.Rows.Count > 0)
                {
                    
                    // Newtonsoft turns the DataTable into a JSON array of row objects, then reads
                    // that array back as the typed list, matching columns to properties by name. A
                    // row (1, 10, 5) becomes
                    // {"MinLevelBoundary":1,"MaxLevelBoundary":10,"StatusPoint":5}.
                    lstStatusPointInfo = (List<GlobalRagInfo.RagStatusPointInfo>)Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(dt),typeof(List<GlobalRagInfo.RagStatusPointInfo>));
                }

            }
            catch (Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return lstStatusPointInfo;

        }

        /// <summary>
        /// Same round trip as SelectStatusPointInfo, over status_point_weight. It returns an empty
        /// list on no rows or any error.
        /// </summary>
        public List<GlobalRagInfo.RagStatusPointWeightInfo> SelectStatusPointWeightInfo()
        {
            List<GlobalRagInfo.RagStatusPointWeightInfo> lstStatusWeightInfo = new List<GlobalRagInfo.RagStatusPointWeightInfo>();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }


                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM status_point_weight", this.DatabaseConnection);


                DataTable dt = new DataTable();
                SQLiteDataReader rd = cmd.ExecuteReader();
                dt.Load(rd);
                if (dt.Rows.Count > 0)
                {

                    // Column names MinStatusBoundary, MaxStatusBoundary and StatusPointWeight must
                    // match the info type's property names for values to carry over.
                    lstStatusWeightInfo = (List<GlobalRagInfo.RagStatusPointWeightInfo>)Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(dt), typeof(List<GlobalRagInfo.RagStatusPointWeightInfo>));
                }

            }
            catch (Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return lstStatusWeightInfo;

        }

        /// <summary>
        /// Adds one iteminfo row and returns true on success. It returns false on any exception,
        /// for example an ItemID that already exists, because ItemID is the primary key. The
        /// connection is closed on both paths.
        /// </summary>
        public bool InsertItem(DBItemInfo infoItem)
        {
            try
            {
                if(this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                // The column list names each column, so the order here may differ from the CREATE
                // TABLE order without mixing up values.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ITEMINFO(ItemID,ItemName,ItemWeight,ItemPrice,ItemCategory,ItemSlotCount,ItemAttack,ItemDefense,ItemRequireLevel,ItemRequireClass,ItemLevel,ItemSetInfo,ItemAffix,ItemPosition,ItemDetail,DropMonsterList,ItemType,ItemImageUrl)" +
                                                                                                                                              "VALUES (@ItemID,@ItemName,@ItemWeight,@ItemPrice,@ItemCategory,@ItemSlotCount,@ItemAttack,@ItemDefense,@ItemRequireLevel,@ItemRequireClass,@ItemLevel,@ItemSetInfo,@ItemAffix,@ItemPosition,@ItemDetail,@DropMonsterList,@ItemType,@ItemImageUrl)", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@ItemID", infoItem.ItemID);
                // Null or empty strings are stored as "" and not as NULL, so items saved here
                // never hold NULL in their text columns.
                cmd.Parameters.AddWithValue("@ItemName", String.IsNullOrEmpty(infoItem.ItemName)           ?string.Empty: infoItem.ItemName);
                cmd.Parameters.AddWithValue("@ItemWeight", String.IsNullOrEmpty(infoItem.ItemWeight)        ?string.Empty: infoItem.ItemWeight);
                cmd.Parameters.AddWithValue("@ItemPrice", String.IsNullOrEmpty(infoItem.ItemPrice)          ?string.Empty: infoItem.ItemPrice);
                cmd.Parameters.AddWithValue("@ItemCategory", String.IsNullOrEmpty(infoItem.ItemCategory)    ?string.Empty: infoItem.ItemCategory);
                cmd.Parameters.AddWithValue("@ItemSlotCount", String.IsNullOrEmpty(infoItem.ItemSlotCount)  ?string.Empty: infoItem.ItemSlotCount);
                cmd.Parameters.AddWithValue("@ItemAttack", String.IsNullOrEmpty(infoItem.ItemAttack)        ?string.Empty: infoItem.ItemAttack);
                cmd.Parameters.AddWithValue("@ItemDefense", String.IsNullOrEmpty(infoItem.ItemDefense)      ?string.Empty: infoItem.ItemDefense);
                cmd.Parameters.AddWithValue("@ItemRequireLevel", String.IsNullOrEmpty(infoItem.ItemRequireLevel)?string.Empty: infoItem.ItemRequireLevel);
                cmd.Parameters.AddWithValue("@ItemRequireClass", String.IsNullOrEmpty(infoItem.ItemRequireClass)?string.Empty: infoItem.ItemRequireClass);
                cmd.Parameters.AddWithValue("@ItemLevel", String.IsNullOrEmpty(infoItem.ItemLevel)        ?string.Empty:infoItem.ItemLevel);
                cmd.Parameters.AddWithValue("@ItemSetInfo", String.IsNullOrEmpty(infoItem.ItemSetInfo)        ?string.Empty: infoItem.ItemSetInfo);
                cmd.Parameters.AddWithValue("@ItemAffix", String.IsNullOrEmpty(infoItem.ItemAffix)        ?string.Empty: infoItem.ItemAffix);
                cmd.Parameters.AddWithValue("@ItemPosition", String.IsNullOrEmpty(infoItem.ItemPosition)  ?string.Empty: infoItem.ItemPosition);
                cmd.Parameters.AddWithValue("@ItemDetail", String.IsNullOrEmpty(infoItem.ItemDetail)      ?string.Empty: infoItem.ItemDetail);
                cmd.Parameters.AddWithValue("@DropMonsterList", String.IsNullOrEmpty(infoItem.DropMonsterList)?string.Empty: infoItem.DropMonsterList);
                // The enum is stored as its integer value, which SelectItemByItemID and
                // SelectAllItemCount turn back into an enum or compare against.
                cmd.Parameters.AddWithValue("@ItemType", (int)infoItem.ItemType);
                cmd.Parameters.AddWithValue("@ItemImageUrl", String.IsNullOrEmpty(infoItem.ItemImageUrl)? string.Empty: infoItem.ItemImageUrl);

                cmd.ExecuteNonQuery();



            }
            catch (Exception ex)
            {
                // The failure path closes the connection itself, because the return below skips
                // the shared close after the try.
                if (this.DatabaseConnection.State == ConnectionState.Open)
                {
                    this.DatabaseConnection.Close();
                }
                return false;
            }
            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return true;
        }

        /// <summary>
        /// Looks up one item by key and fills a new DBItemInfo from the first row. If no row
        /// matches, the caller gets the object as its constructor left it. If reading throws
        /// partway, the fields already copied stay set.
        /// </summary>
        public DBItemInfo SelectItemByItemID(string itemID)
        {
            DBItemInfo itemInfo = new DBItemInfo();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM iteminfo WHERE ItemID = @search;", this.DatabaseConnection);
                // The id is bound as a string. SQLite applies the INTEGER affinity of ItemID to
                // the text, so "42" finds row 42.
                cmd.Parameters.AddWithValue("@search", itemID);

                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    // Only one row is read. ItemID is the primary key, so at most one can match.
                    if (dr.Read())
                    {
                        itemInfo.ItemName = dr["ItemName"].ToString();
                        itemInfo.ItemID = Convert.ToInt32(dr["ItemID"].ToString());
                        // ItemType is read back as an integer and cast to the enum. A NULL here
                        // makes Convert.ToInt32 throw, and the catch below keeps the ItemName and
                        // ItemID already set.
                        itemInfo.ItemType = (GlobalRagInfo.ITEM_TYPE)Convert.ToInt32(dr["ItemType"]);
                        itemInfo.ItemWeight = dr["ItemWeight"].ToString();
                        itemInfo.ItemPrice = dr["ItemPrice"].ToString();
                        itemInfo.ItemCategory = dr["ItemCategory"].ToString();
                        itemInfo.ItemSlotCount = dr["ItemSlotCount"].ToString();
                        itemInfo.ItemDefense = dr["ItemDefense"].ToString();
                        itemInfo.ItemAttack = dr["ItemAttack"].ToString();
                        itemInfo.ItemRequireLevel = dr["ItemRequireLevel"].ToString();
                        itemInfo.ItemRequireClass = dr["ItemRequireClass"].ToString();
                        itemInfo.ItemLevel = dr["ItemLevel"].ToString();
                        itemInfo.ItemSetInfo = dr["ItemSetInfo"].ToString();
                        itemInfo.ItemPosition = dr["ItemPosition"].ToString();
                        itemInfo.ItemAffix = dr["ItemAffix"].ToString();
                        itemInfo.ItemDetail = dr["ItemDetail"].ToString();
                        itemInfo.ItemImageUrl = dr["ItemImageUrl"].ToString();
                        itemInfo.DropMonsterList = dr["DropMonsterList"].ToString();
                    }
                }
            }
            catch(Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }

            return itemInfo;
        }

        /// <summary>
        /// Exact-name lookup that fills the result like SelectItemByItemID. ItemName is not unique,
        /// so when names repeat, only the first row SQLite returns is used.
        /// </summary>
        public DBItemInfo SelectItemByItemName(string itemName)
        {
            DBItemInfo itemInfo = new DBItemInfo();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                // Uses = rather than LIKE, so the stored name and the argument must be equal.
                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM iteminfo WHERE ItemName = @search;",this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@search", itemName);

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        // Reads at most one row, and any further rows with the same name are
                        // ignored.
                        if (dr.Read())
                        {
                            itemInfo.ItemName = dr["ItemName"].ToString();
                            itemInfo.ItemID = Convert.ToInt32(dr["ItemID"].ToString());
                            itemInfo.ItemType = (GlobalRagInfo.ITEM_TYPE)Convert.ToInt32(dr["ItemType"]);
                            itemInfo.ItemWeight = dr["ItemWeight"].ToString();
                            itemInfo.ItemPrice = dr["ItemPrice"].ToString();
                            itemInfo.ItemCategory = dr["ItemCategory"].ToString();
                            itemInfo.ItemSlotCount = dr["ItemSlotCount"].ToString();
                            itemInfo.ItemDefense = dr["ItemDefense"].ToString();
                            itemInfo.ItemAttack = dr["ItemAttack"].ToString();
                            itemInfo.ItemRequireLevel = dr["ItemRequireLevel"].ToString();
                            itemInfo.ItemRequireClass = dr["ItemRequireClass"].ToString();
                            itemInfo.ItemLevel = dr["ItemLevel"].ToString();
                            itemInfo.ItemSetInfo = dr["ItemSetInfo"].ToString();
                            itemInfo.ItemPosition = dr["ItemPosition"].ToString();        
                            itemInfo.ItemAffix = dr["ItemAffix"].ToString();
                            itemInfo.ItemDetail = dr["ItemDetail"].ToString();
                            itemInfo.ItemImageUrl = dr["ItemImageUrl"].ToString();
                            itemInfo.DropMonsterList = dr["DropMonsterList"].ToString();
                        }
                }
            }
            catch (Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }

            return itemInfo;
        }


        /// <summary>
        /// Returns all items whose name contains the keyword, with "&lt;br&gt;" in ItemDetail
        /// turned into line breaks. It returns an empty list when nothing matches or an error is
        /// caught.
        /// </summary>
        public List<DBItemInfo> SelectItemPatialSearch(string itemNameKeyword)
        {
            List<DBItemInfo> lstItemInfo = new List<DBItemInfo>();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM ITEMINFO WHERE ItemName LIKE @search", this.DatabaseConnection);
                // Surrounding the keyword with % makes LIKE a substring match. "sword" becomes
                // "%sword%". A null or empty keyword gives "%%", which matches every non-NULL
                // name.
                cmd.Parameters.AddWithValue("@search", "%" + itemNameKeyword + "%");

                cmd.ExecuteNonQuery();


                DataTable dt = new DataTable();
                SQLiteDataReader rd = cmd.ExecuteReader();
                dt.Load(rd);
                if(dt.Rows.Count > 0)
                {
                    // Converts the DataTable to DBItemInfo objects through JSON, as the status
                    // reads do. Columns and properties pair up by name.
                    lstItemInfo = (List<DBItemInfo>)Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(dt),typeof(List<DBItemInfo>));
                }

                // Runs on the empty starting list as well, so no rows simply means no work.
                foreach(DBItemInfo item in lstItemInfo)
                {
                    if(string.IsNullOrEmpty(item.ItemDetail) == false)
                    {
                        // A stored "a<br>b" becomes "a", a line break and "b", using the
                        // platform's newline.
                        item.ItemDetail = item.ItemDetail.Replace("<br>", Environment.NewLine);
                    }
                    
                }
            }
            catch (Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return lstItemInfo;
        }

        /// <summary>
        /// Counts items whose name contains the keyword, with the same filter as
        /// SelectItemByPaging, so the two can be paired to work out pages. It returns 0 on error.
        /// </summary>
        public int SelectItemCount(string itemNameKeyword)
        {
            int itemCount = 0;
            try
            {
                if(this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                

                SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM iteminfo WHERE ItemName LIKE @search;", this.DatabaseConnection);
                // Built exactly like the paging query's keyword, so a count of 45 matches the 45
                // rows that paging over the same keyword can return.
                cmd.Parameters.AddWithValue("@search", "%" + itemNameKeyword + "%");

                object count = cmd.ExecuteScalar();
                // COUNT(*) returns one row, but the null check keeps itemCount at 0 if no value
                // comes back.
                if(count != null)
                {
                    itemCount = Convert.ToInt32(count);
                }
                
            }
            catch (Exception ex)
            {
                itemCount = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }


            return itemCount;
        }

        /// <summary>
        /// Counts every row in the named table. It returns 0 if the table does not exist or the
        /// query fails.
        /// </summary>
        public int SelectAllDataCount(string tableName)
        {
            int itemCount = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }


                // A table name cannot be a bound parameter, so it is placed in double quotes as an
                // identifier. Any double quote inside it is doubled: my"t becomes "my""t".
                SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM \"" + tableName.Replace("\"", "\"\"") + "\";", this.DatabaseConnection);

                object count = cmd.ExecuteScalar();
                if (count != null)
                {
                    itemCount = Convert.ToInt32(count);
                }

            }
            catch (Exception ex)
            {
                itemCount = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }


            return itemCount;
        }

        /// <summary>
        /// Counts items of one type, or of every type when ALL is passed. It returns 0 on error.
        /// </summary>
        public int SelectAllItemCount(GlobalRagInfo.ITEM_TYPE itemType)
        {
            int itemCount = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }


                string query = string.Empty;
                // ALL counts all rows with no filter on ItemType. Any other value is compared
                // with the stored integer.
                if(itemType == GlobalRagInfo.ITEM_TYPE.ALL)
                {
                    query = "SELECT COUNT(*) FROM iteminfo;";
                }
                else
                {
                    query = "SELECT COUNT(*) FROM iteminfo WHERE ItemType = @itemType;";
                }
                SQLiteCommand cmd = new SQLiteCommand(query, this.DatabaseConnection);
                if(itemType != GlobalRagInfo.ITEM_TYPE.ALL)
                {
                    // Only the filtered query has @itemType, so the parameter is added just in
                    // that branch. Convert.ToInt32 gives the enum's underlying number, the same
                    // value InsertItem stores.
                    cmd.Parameters.AddWithValue("@itemType", Convert.ToInt32(itemType));
                }
               

                object count = cmd.ExecuteScalar();
                if (count != null)
                {
                    itemCount = Convert.ToInt32(count);
                }

            }
            catch (Exception ex)
            {
                itemCount = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }


            return itemCount;
        }

        /// <summary>
        /// Counts rows stored for one class. Because (ClassType, BaseLevel) is the key, this equals
        /// the number of distinct levels saved for that class.
        /// </summary>
        public int SelectJobLevelStatusWeightCount(GlobalRagInfo.CLASS_INFO classInfo)
        {
            int Count = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }
                
                // The class enum is compared as its integer value, the form the ClassType column
                // holds.
                SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM job_level_status_weight WHERE ClassType = @ClassType;", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@ClassType", Convert.ToInt32(classInfo));

                object count = cmd.ExecuteScalar();
                if (count != null)
                {
                    Count = Convert.ToInt32(count);
                }

            }
            catch (Exception ex)
            {
                Count = 0;
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }


            return Count;
        }

        /// <summary>
        /// Returns one page of items whose name contains the keyword, in ItemID order. It returns
        /// an empty list when the page is past the end or an error is caught.
        /// </summary>
        public List<DBItemInfo> SelectItemByPaging(string itemNameKeyword,int startIndex,int pageSize)
        {
            List<DBItemInfo> lstItemInfo = new List<DBItemInfo>();
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                // ORDER BY ItemID makes the pages stable, so consecutive pages neither overlap nor
                // skip rows.
                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM iteminfo WHERE ItemName LIKE @keyword ORDER BY ItemID ASC LIMIT @pageSize OFFSET @startIndex;", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@keyword", "%" + itemNameKeyword+"%");
                cmd.Parameters.AddWithValue("@pageSize", pageSize);
                // startIndex is a row offset, not a page number. With pageSize 20, startIndex 40
                // returns the 41st to 60th matching rows.
                cmd.Parameters.AddWithValue("@startIndex", startIndex);
                
                DataTable dt = new DataTable();
                SQLiteDataReader rd = cmd.ExecuteReader();
                dt.Load(rd);
                if (dt.Rows.Count > 0)
                {
                    // ItemDetail comes back as stored, without the "<br>" replacement that
                    // SelectItemPatialSearch applies.
                    lstItemInfo = (List<DBItemInfo>)Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(dt), typeof(List<DBItemInfo>));
                }
            }
            catch (Exception ex)
            {

            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }
            return lstItemInfo;
        }

        /// <summary>
        /// Inserts one stat-weight row and returns the affected row count: 1 on success, 0 when an
        /// exception is caught, such as a duplicate (ClassType, BaseLevel) or a missing table.
        /// </summary>
        public int InsertJobLevelStatusWeightInfo(GlobalRagInfo.JobLevelStatusWeightInfo info)
        {
            int Count = 0;
            try
            {
                if (this.DatabaseConnection.State != ConnectionState.Open)
                {
                    this.DatabaseConnection.Open();
                }

                // All eight values are bound as parameters in the same order as the column list.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO job_level_status_weight(ClassType, BaseLevel, statusStr, statusAgi, statusVit, statusInt, statusDex, statusLuk) values(@ClassType, @BaseLevel, @statusStr, @statusAgi, @statusVit, @statusInt, @statusDex, @statusLuk)", this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@ClassType", info.ClassType);
                cmd.Parameters.AddWithValue("@BaseLevel", info.BaseLevel);
                cmd.Parameters.AddWithValue("@statusStr", info.statusStr);
                cmd.Parameters.AddWithValue("@statusAgi", info.statusAgi);
                cmd.Parameters.AddWithValue("@statusVit", info.statusVit);
                cmd.Parameters.AddWithValue("@statusInt", info.statusInt);
                cmd.Parameters.AddWithValue("@statusDex", info.statusDex);
                cmd.Parameters.AddWithValue("@statusLuk", info.statusLuk);

                // Count stays 0 if this throws, because it is assigned only after the statement
                // succeeds.
                Count = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                
            }

            if (this.DatabaseConnection.State == ConnectionState.Open)
            {
                this.DatabaseConnection.Close();
            }

            return Count;
        }

    }
}
