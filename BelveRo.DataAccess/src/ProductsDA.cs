/*
 * Reads and writes product and product-type rows through the inherited SqliteDA helpers. Each
 * query is built by filling a constant SQL template with String.Format. Reads pass the query to
 * ExecuteReader with a callback that turns each row it receives into a dictionary entry or a
 * Product. Inserts and deletes go to ExecuteNonQuery. Text placed inside quoted literals goes
 * through EscapeSqlText first, while numeric arguments are formatted directly.
 */
using System;
using System.Collections.Generic;
using System.Data;

using LandeRa.Unity.UIFramework.Core.DAL;

using BelveRo.Models;

namespace BelveRo.DataAccess
{
	public class ProductsDA : SqliteDA
	{
		const string SQL_GET_PRODUCT_TYPES = "select * from ProductType order by ordinal;";
		/// <summary>
		/// The {0} placeholder takes the numeric type id, so it is not quoted.
		/// </summary>
		const string SQL_GET_PRODUCTS_FOR_TYPE = "select ProductName, Texture from Products where ProductTypeID = {0} order by ordinal;";
		const string SQL_GET_ALL_PRODUCTS = "select ProductID, ProductName, ProductTypeID, Texture, Ordinal, ModifiedDate from Products";
		const string SQL_DELETE_PRODUCT = "delete from Products where ProductID = {0};";
        /// <summary>
        /// Placeholders {0} and {2} sit inside single quotes and take escaped text. {4} takes the
        /// DateTime, which String.Format writes in the current culture's format.
        /// </summary>
        const string SQL_INSERT_PRODUCT = "insert into products (ProductName, ProductTypeID, Texture, Ordinal, ModifiedDate) VALUES ('{0}', {1}, '{2}', {3}, '{4}')";

		const string COLUMN_PRODUCT_ID = "ProductID";
        const string COLUMN_PRODUCT_TYPE_ID = "ProductTypeID";
		const string COLUMN_DESCRIPTION = "Description";
		const string COLUMN_PRODUCT_NAME = "ProductName";
        const string COLUMN_TEXTURE = "Texture";
        const string COLUMN_MODIFIED_DATE = "ModifiedDate";
        const string COLUMN_ORDINAL = "Ordinal";

		public ProductsDA() : base() {}

		
		public Dictionary<int, string> GetProductTypes()
		{
			Dictionary<int, string> retVal = new Dictionary<int, string>();

			base.ExecuteReader(SQL_GET_PRODUCT_TYPES, 
		    	delegate(IDataReader reader)
			    {
				    // Dictionary.Add throws on a repeated key, so every ProductTypeID returned
				    // here must be unique.
				    retVal.Add(reader.GetInt32(reader.GetOrdinal(COLUMN_PRODUCT_TYPE_ID)), reader.GetString(reader.GetOrdinal(COLUMN_DESCRIPTION)));
			    });

			return retVal;	
		}

		public Dictionary<string, string> GetTexturesForType(int productTypeID)
		{
			Dictionary<string, string>  retVal = new Dictionary<string, string>();

			base.ExecuteReader(String.Format(SQL_GET_PRODUCTS_FOR_TYPE, productTypeID), 
			    delegate(IDataReader reader)
			    {
				// Entries are keyed by product name, so two products of one type with the same
				// name make Add throw.
				retVal.Add(reader.GetString(reader.GetOrdinal(COLUMN_PRODUCT_NAME)), reader.GetString(reader.GetOrdinal(COLUMN_TEXTURE)));
			});

			return retVal;	
		}

        public List<Product> GetAllProducts()
        {
            List<Product> retVal = new List<Product>();

            base.ExecuteReader(SQL_GET_ALL_PRODUCTS,
                delegate(IDataReader reader)
                {
                    // The arguments follow the Product constructor's order: id, name, type id,
                    // texture, ordinal, then the modified date read as text.
                    retVal.Add(new Product(
                        reader.GetInt32(reader.GetOrdinal(COLUMN_PRODUCT_ID)),
                        reader.GetString(reader.GetOrdinal(COLUMN_PRODUCT_NAME)),
                        reader.GetInt32(reader.GetOrdinal(COLUMN_PRODUCT_TYPE_ID)),
                        reader.GetString(reader.GetOrdinal(COLUMN_TEXTURE)),
                        reader.GetInt32(reader.GetOrdinal(COLUMN_ORDINAL)),
                        reader.GetString(reader.GetOrdinal(COLUMN_MODIFIED_DATE))));

                });

            return retVal;
        }

        public void RemoveProduct(int productId)
        {
            base.ExecuteNonQuery(String.Format(SQL_DELETE_PRODUCT, productId));
        }

        public void AddProduct(string productName, int productTypeID, string texture, int ordinal, DateTime modifiedDate)
        {
            base.ExecuteNonQuery(String.Format(SQL_INSERT_PRODUCT, EscapeSqlText(productName), productTypeID, EscapeSqlText(texture), ordinal, modifiedDate));
        } 

        /// <summary>
        /// Doubling each single quote keeps the value inside its quoted SQL literal, so Bob's
        /// becomes Bob''s. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
