/*
 * Holds one item record as it moves between the local database and the UI; almost every field is a
 * string, so numbers such as weight or price are stored and shown as text. LocalDatabaseHelper
 * fills instances either property by property from a data reader or by a JSON round trip of a
 * DataTable, which matches columns to properties by name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    /// <summary>
    /// The dispose pattern here holds no resources; Dispose only sets a flag and stops the
    /// finalizer from running.
    /// </summary>
    public class DBItemInfo : IDisposable
    {
        private bool disposed = false;

        public DBItemInfo()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }

        ~DBItemInfo()
        {
            Dispose(false);
        }

        /// <summary>
        /// FieldAttribute tags only four properties, each with a keyword equal to its own name.
        /// </summary>
        [FieldAttribute("ItemID")]
        public int ItemID
        {
            get;
            set;
        }

        /// <summary>
        /// Stored in the database as the enum's integer value.
        /// </summary>
        [FieldAttribute("ItemType")]
        public GlobalRagInfo.ITEM_TYPE ItemType
        {
            get;
            set;
        }

        [FieldAttribute("ItemName")]
        public string ItemName
        {
            get;
            set;
        }

        public string ItemWeight
        {
            get;
            set;
        }

        public string ItemPrice
        {
            get;
            set;
        }

        public string ItemCategory
        {
            get;
            set;
        }

        public string ItemSlotCount
        {
            get;
            set;
        }

        public string ItemDefense
        {
            get;
            set;
        }

        public string ItemAttack
        {
            get;
            set;
        }

        public string ItemRequireLevel
        {
            get;
            set;
        }

        public string ItemRequireClass
        {
            get;
            set;
        }

        public string ItemLevel
        {
            get;
            set;
        }

        public string ItemSetInfo
        {
            get;
            set;
        }

        public string ItemAffix
        {
            get;
            set;
        }

        public string ItemPosition
        {
            get;
            set;
        }

        [FieldAttribute("ItemDetail")]
        public string ItemDetail
        {
            get;
            set;
        }

        /// <summary>
        /// ItemImageUrl is persisted, while ItemImage and DropMonsterListViwer below are never
        /// written to the database by InsertItem.
        /// </summary>
        public string ItemImageUrl
        {
            get;
            set;
        }

        public BitmapImage ItemImage
        {
            get;
            set;
        }

        /// <summary>
        /// A single text value in the database, stored as NULL when empty.
        /// </summary>
        public string DropMonsterList
        {
            get;
            set;
        }

        public List<string> DropMonsterListViwer
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Attaches a keyword string to a member, readable through GetKeyword.
    /// </summary>
    public class FieldAttribute : Attribute
    {
        private string keyword;

        public FieldAttribute(string keyword)
        {
            this.keyword = keyword;
        }

        public string GetKeyword()
        {
            return keyword;
        }
    }
}
