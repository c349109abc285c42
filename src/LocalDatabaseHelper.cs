/*
 * Stores and queries item records in a SQL Server LocalDB database attached from an .mdf file. One
 * SqlConnection is built in the constructor and shared by every method. Each method opens it if it
 * is closed or broken, runs its command and closes it again, on the error path too, so the
 * connection sits closed between calls. Failures never escape: InsertItem reports false, lookups
 * return an empty item, lists return what they hold and counts return 0. Multi-row queries load a
 * DataTable and convert it to DBItemInfo objects by a JSON round trip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Data.SqlTypes;
using Newtonsoft.Json;

namespace RagDoram
{
    public class LocalDatabaseHelper
    {
        /// <summary>
        /// Created once per helper and reused; every public method leaves it closed on return.
        /// </summary>
        private SqlConnection connection;
        private string dataFilePath;


        public LocalDatabaseHelper(string pathDatabaseFile)
        {
            // A null or empty path falls back to _data\item_data.mdf in the folder of the entry
            // executable; for example, an app run from C:\App gets C:\App\_data\item_data.mdf.
            if (string.IsNullOrEmpty(pathDatabaseFile))
            {
                dataFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\item_data.mdf";

            }
            else
            {
                dataFilePath = pathDatabaseFile;
            }

            // Uses Windows authentication against the MSSQLLocalDB instance and attaches the file
            // under the database name item_data.
            connection = new SqlConnection("Data Source=(LocalDB)\\MSSQLLocalDB;" + "Database=item_data;" + "AttachDbFilename=" + dataFilePath + ";" + "Integrated Security=True;" + "ApplicationIntent=ReadWrite");
        }

        /// <summary>
        /// Writes one row to ITEMINFO and returns true on success, or false after any exception
        /// from opening or executing; the exception itself is discarded.
        /// </summary>
        public bool InsertItem(DBItemInfo infoItem)
        {

            try
            {
                // Closed is the state after construction and after each earlier call. A missing or
                // unreadable .mdf makes Open throw, and the catch turns that into false.
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }

                // Column values travel as parameters, so text in item fields never becomes part of
                // the SQL.
                SqlCommand sqlCommand = new SqlCommand("INSERT INTO ITEMINFO(ItemID,ItemName,ItemWeight,ItemPrice,ItemCategory,ItemSlotCount,ItemAttack,ItemDefense,ItemRequireLevel,ItemRequireClass,ItemLevel,ItemSetInfo,ItemAffix,ItemPosition,ItemDetail,DropMonsterList,ItemType,ItemImageUrl)VALUES (@ItemID,@ItemName,@ItemWeight,@ItemPrice,@ItemCategory,@ItemSlotCount,@ItemAttack,@ItemDefense,@ItemRequireLevel,@ItemRequireClass,@ItemLevel,@ItemSetInfo,@ItemAffix,@ItemPosition,@ItemDetail,@DropMonsterList,@ItemType,@ItemImageUrl)", connection);
                sqlCommand.Parameters.AddWithValue("@ItemID", infoItem.ItemID);
                // Null and empty strings both become SQL NULL, so an empty field and a missing one
                // are stored alike; reading back turns NULL into an empty string again.
                sqlCommand.Parameters.AddWithValue("@ItemName", string.IsNullOrEmpty(infoItem.ItemName) ? SqlString.Null : infoItem.ItemName);
                sqlCommand.Parameters.AddWithValue("@ItemWeight", string.IsNullOrEmpty(infoItem.ItemWeight) ? SqlString.Null : infoItem.ItemWeight);
                sqlCommand.Parameters.AddWithValue("@ItemPrice", string.IsNullOrEmpty(infoItem.ItemPrice) ? SqlString.Null : infoItem.ItemPrice);
                sqlCommand.Parameters.AddWithValue("@ItemCategory", string.IsNullOrEmpty(infoItem.ItemCategory) ? SqlString.Null : infoItem.ItemCategory);
                sqlCommand.Parameters.AddWithValue("@ItemSlotCount", string.IsNullOrEmpty(infoItem.ItemSlotCount) ? SqlString.Null : infoItem.ItemSlotCount);
                sqlCommand.Parameters.AddWithValue("@ItemAttack", string.IsNullOrEmpty(infoItem.ItemAttack) ? SqlString.Null : infoItem.ItemAttack);
                sqlCommand.Parameters.AddWithValue("@ItemDefense", string.IsNullOrEmpty(infoItem.ItemDefense) ? SqlString.Null : infoItem.ItemDefense);
                sqlCommand.Parameters.AddWithValue("@ItemRequireLevel", string.IsNullOrEmpty(infoItem.ItemRequireLevel) ? SqlString.Null : infoItem.ItemRequireLevel);
                sqlCommand.Parameters.AddWithValue("@ItemRequireClass", string.IsNullOrEmpty(infoItem.ItemRequireClass) ? SqlString.Null : infoItem.ItemRequireClass);
                sqlCommand.Parameters.AddWithValue("@ItemLevel", string.IsNullOrEmpty(infoItem.ItemLevel) ? SqlString.Null : infoItem.ItemLevel);
                sqlCommand.Parameters.AddWithValue("@ItemSetInfo", string.IsNullOrEmpty(infoItem.ItemSetInfo) ? SqlString.Null : infoItem.ItemSetInfo);
                sqlCommand.Parameters.AddWithValue("@ItemAffix", string.IsNullOrEmpty(infoItem.ItemAffix) ? SqlString.Null : infoItem.ItemAffix);
                sqlCommand.Parameters.AddWithValue("@ItemPosition", string.IsNullOrEmpty(infoItem.ItemPosition) ? SqlString.Null : infoItem.ItemPosition);
                sqlCommand.Parameters.AddWithValue("@ItemDetail", string.IsNullOrEmpty(infoItem.ItemDetail) ? SqlString.Null : infoItem.ItemDetail);
                sqlCommand.Parameters.AddWithValue("@DropMonsterList", string.IsNullOrEmpty(infoItem.DropMonsterList) ? SqlString.Null : infoItem.DropMonsterList);
                // The enum goes in as its integer; the selects cast it back the same way.
                sqlCommand.Parameters.AddWithValue("@ItemType", (int)infoItem.ItemType);
                sqlCommand.Parameters.AddWithValue("@ItemImageUrl", string.IsNullOrEmpty(infoItem.ItemImageUrl) ? SqlString.Null : infoItem.ItemImageUrl);

                sqlCommand.ExecuteNonQuery();

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                // Returning false is the only failure signal; the caller cannot tell a lost
                // connection from a rejected row.
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the first row whose ItemID equals itemID. When no row matches or anything fails,
        /// the result is a new DBItemInfo with every field at its default.
        /// </summary>
        public DBItemInfo SelectItemByItemID(string itemID)
        {
            DBItemInfo resultItem = new DBItemInfo();

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }


                SqlCommand sqlCommander = new SqlCommand("SELECT * FROM ITEMINFO WHERE ItemID = @search", connection);

                sqlCommander.Parameters.AddWithValue("@search", itemID);

                sqlCommander.ExecuteNonQuery();

                using (SqlDataReader reader = sqlCommander.ExecuteReader())
                {
                    // Only the first matching row is read; any further rows are ignored.
                    if (reader.Read())
                    {
                        // Each column goes through ToString, and DBNull.ToString returns an empty
                        // string, so a NULL stored by InsertItem comes back as "" rather than
                        // null.
                        resultItem.ItemName = reader["ItemName"].ToString();
                        // ItemID is taken from the argument, not the column; for example, "1201"
                        // becomes 1201.
                        resultItem.ItemID = Convert.ToInt32(itemID);
                        // The stored integer is cast straight to the enum; an integer with no
                        // named member still casts.
                        resultItem.ItemType = (GlobalRagInfo.ITEM_TYPE)Convert.ToInt32(reader["ItemType"]);
                        resultItem.ItemWeight = reader["ItemWeight"].ToString();
                        resultItem.ItemPrice = reader["ItemPrice"].ToString();
                        resultItem.ItemCategory = reader["ItemCategory"].ToString();
                        resultItem.ItemSlotCount = reader["ItemSlotCount"].ToString();
                        resultItem.ItemDefense = reader["ItemDefense"].ToString();
                        resultItem.ItemAttack = reader["ItemAttack"].ToString();
                        resultItem.ItemRequireLevel = reader["ItemRequireLevel"].ToString();
                        resultItem.ItemRequireClass = reader["ItemRequireClass"].ToString();
                        resultItem.ItemLevel = reader["ItemLevel"].ToString();
                        resultItem.ItemSetInfo = reader["ItemSetInfo"].ToString();
                        resultItem.ItemPosition = reader["ItemPosition"].ToString();
                        resultItem.ItemAffix = reader["ItemAffix"].ToString();
                        resultItem.ItemDetail = reader["ItemDetail"].ToString();
                        resultItem.ItemImageUrl = reader["ItemImageUrl"].ToString();
                        resultItem.DropMonsterList = reader["DropMonsterList"].ToString();
                    }
                }

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            // A caller can spot a miss by ItemName being null, since a found row sets it to a
            // string first.
            return resultItem;
        }


        /// <summary>
        /// Works like SelectItemByItemID but matches ItemName with = under the column's collation.
        /// </summary>
        public DBItemInfo SelectItemByItemName(string itemName)
        {
            DBItemInfo resultItem = new DBItemInfo();

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }


                SqlCommand sqlCommander = new SqlCommand("SELECT * FROM ITEMINFO WHERE ItemName = @search", connection);

                sqlCommander.Parameters.AddWithValue("@search", itemName);

                sqlCommander.ExecuteNonQuery();

                using (SqlDataReader reader = sqlCommander.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        resultItem.ItemName = reader["ItemName"].ToString();
                        // Here ItemID comes from the row, since the search key was the name.
                        resultItem.ItemID = Convert.ToInt32(reader["ItemID"]);
                        resultItem.ItemType = (GlobalRagInfo.ITEM_TYPE)Convert.ToInt32(reader["ItemType"]);
                        resultItem.ItemWeight = reader["ItemWeight"].ToString();
                        resultItem.ItemPrice = reader["ItemPrice"].ToString();
                        resultItem.ItemCategory = reader["ItemCategory"].ToString();
                        resultItem.ItemSlotCount = reader["ItemSlotCount"].ToString();
                        resultItem.ItemDefense = reader["ItemDefense"].ToString();
                        resultItem.ItemAttack = reader["ItemAttack"].ToString();
                        resultItem.ItemRequireLevel = reader["ItemRequireLevel"].ToString();
                        resultItem.ItemRequireClass = reader["ItemRequireClass"].ToString();
                        resultItem.ItemLevel = reader["ItemLevel"].ToString();
                        resultItem.ItemSetInfo = reader["ItemSetInfo"].ToString();
                        resultItem.ItemPosition = reader["ItemPosition"].ToString();
                        resultItem.ItemAffix = reader["ItemAffix"].ToString();
                        resultItem.ItemDetail = reader["ItemDetail"].ToString();
                        resultItem.ItemImageUrl = reader["ItemImageUrl"].ToString();
                        resultItem.DropMonsterList = reader["DropMonsterList"].ToString();
                    }
                }

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return resultItem;
        }


        /// <summary>
        /// Returns every item whose name contains the keyword anywhere, in the order SQL Server
        /// returns them, with "&lt;br&gt;" in ItemDetail turned into newlines.
        /// </summary>
        public List<DBItemInfo> SelectItemPatialSearch(string itemNameKeyword)
        {
            List<DBItemInfo> resultItems = new List<DBItemInfo>();

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }


                SqlCommand sqlCommander = new SqlCommand("SELECT * FROM ITEMINFO WHERE ItemName LIKE @search", connection);

                // The keyword is wrapped in % on both sides; any %, _ or [ inside it keeps its
                // LIKE meaning. An empty keyword gives "%%", which matches every row with a
                // non-null ItemName.
                sqlCommander.Parameters.AddWithValue("@search", "%" + itemNameKeyword + "%");

                sqlCommander.ExecuteNonQuery();

                DataTable dt = new DataTable();
                SqlDataReader reader = sqlCommander.ExecuteReader();

                dt.Load(reader);

                // An empty result skips the conversion and returns the empty list created above.
                if (dt.Rows.Count > 0)
                {
                    // Json.NET writes a DataTable as an array of objects keyed by column name, and
                    // reading that as List<DBItemInfo> fills properties with matching names. NULL
                    // columns arrive as null, ItemType's integer becomes the enum, and columns
                    // with no matching property are skipped.
                    resultItems = (List<DBItemInfo>)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(dt), typeof(List<DBItemInfo>));
                }

                // Only this method rewrites the "<br>" markup; the paging methods and single-item
                // lookups return ItemDetail as stored.
                foreach (DBItemInfo item in resultItems)
                {
                    // NULL details deserialize to null and are skipped.
                    if(!string.IsNullOrEmpty(item.ItemDetail))
                    {
                        item.ItemDetail = item.ItemDetail.Replace("<br>", Environment.NewLine);

                    }
                }

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            // After a failure before the conversion, this is still the empty list created at the
            // start.
            return resultItems;
        }


        /// <summary>
        /// Counts the rows that SelectItemPatialSearch and SelectItemByPaging would match for the
        /// same keyword, so a caller can work out page totals; returns 0 on failure.
        /// </summary>
        public int SelectItemCount(string itemNameKeyword)
        {
            int iReturn = 0;

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }

                SqlCommand sqlCommander = new SqlCommand("SELECT COUNT(*) FROM ITEMINFO WHERE ItemName LIKE @search", connection);

                sqlCommander.Parameters.AddWithValue("@search", "%" + itemNameKeyword + "%");

                // SQL Server returns COUNT(*) as int, so the unboxing cast matches.
                iReturn = (int)sqlCommander.ExecuteScalar();

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                return iReturn;
            }

            return iReturn;

        }

        /// <summary>
        /// Counts every row in ITEMINFO, or returns 0 on failure.
        /// </summary>
        public int SelectAllItemCount()
        {
            int iReturn = 0;

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }

                iReturn = (int)(new SqlCommand("SELECT COUNT(*) FROM ITEMINFO", connection).ExecuteScalar());

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                return iReturn;
            }

            return iReturn;
        }


        /// <summary>
        /// Returns one page of items whose names contain the keyword, ordered by ItemID.
        /// </summary>
        public List<DBItemInfo> SelectItemByPaging(string itemNameKeyword, int startIndex, int pageInstanceCount)
        {
            List<DBItemInfo> listItems = new List<DBItemInfo>();

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }


                // OFFSET skips startIndex rows of the matches sorted by ItemID, and FETCH takes
                // the next pageSize rows. With startIndex 20 and pageInstanceCount 10, the page
                // holds matches 21 to 30. A start past the end gives an empty page.
                SqlCommand sqlCommander = new SqlCommand("SELECT * FROM  (SELECT * FROM ITEMINFO WHERE ItemName Like @keyword ) AS Result ORDER BY ItemID OFFSET @startIndex ROWS FETCH NEXT @pageSize ROW ONLY", connection);

                sqlCommander.Parameters.AddWithValue("@keyword", "%" + itemNameKeyword + "%");
                // startIndex counts rows, not pages: page 3 of 10 rows starts at 20.
                sqlCommander.Parameters.AddWithValue("@startIndex", startIndex);
                // SQL Server rejects a negative OFFSET and a FETCH count below 1; that error lands
                // in the catch and an empty list comes back.
                sqlCommander.Parameters.AddWithValue("@pageSize", pageInstanceCount);


                sqlCommander.ExecuteNonQuery();

                DataTable dt = new DataTable();
                SqlDataReader reader = sqlCommander.ExecuteReader();

                dt.Load(reader);

                if (dt.Rows.Count > 0)
                {
                    // The same JSON conversion as in SelectItemPatialSearch; ItemDetail keeps any
                    // "<br>" markup here.
                    listItems = (List<DBItemInfo>)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(dt), typeof(List<DBItemInfo>));
                }

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                return listItems;
            }

            return listItems;
        }


        /// <summary>
        /// Pages through a whole table named by the caller rather than a keyword match. The table
        /// needs an ItemID column for the ORDER BY, and columns matching DBItemInfo properties to
        /// fill them.
        /// </summary>
        public List<DBItemInfo> SelectAllItemByPaging(string tableName, int startIndex, int pageInstanceCount)
        {
            List<DBItemInfo> listItems = new List<DBItemInfo>();

            try
            {
                if (connection.State == ConnectionState.Broken || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }


                // A table name cannot be a parameter, so QuoteIdentifier wraps it in brackets and
                // doubles any ] inside it; for example, ITEMINFO becomes [ITEMINFO].
                SqlCommand sqlCommander = new SqlCommand("SELECT * FROM " + new SqlCommandBuilder().QuoteIdentifier(tableName) + " ORDER BY ItemID OFFSET @startIndex ROWS FETCH NEXT @pageSize ROW ONLY", connection);

                sqlCommander.Parameters.AddWithValue("@startIndex", startIndex);
                sqlCommander.Parameters.AddWithValue("@pageSize", pageInstanceCount);


                sqlCommander.ExecuteNonQuery();

                DataTable dt = new DataTable();
                SqlDataReader reader = sqlCommander.ExecuteReader();

                dt.Load(reader);

                if (dt.Rows.Count > 0)
                {
                    listItems = (List<DBItemInfo>)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(dt), typeof(List<DBItemInfo>));
                }

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                return listItems;
            }

            return listItems;
        }
    }
}
