/*
 * Holds one product record, with every value set once by the constructor and read-only outside the
 * class.
 */
using System;

namespace BelveRo.Models
{
    public class Product
    {
        public Product(int productID, string productName, int productTypeID, string texture, int ordinal, string modifiedDate)
        {
            ProductName = productName;
            ProductTypeID = productTypeID;
            // Parsed with the current culture; null or unreadable text throws, so no Product is
            // built.
            ModifiedDate = DateTime.Parse(modifiedDate);
            Texture = texture;
            ProductID = productID;
            Ordinal = ordinal;
        }

        public int ProductID { get; private set; }
        public string ProductName { get; private set; }
        public int ProductTypeID { get; private set; }
        public DateTime ModifiedDate { get; private set; }
        public string Texture { get; private set; }
        public int Ordinal { get; private set; }
    }
}
