using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanHmvProduct" /> instances.
	/// </summary>
	public sealed class GalsavanHmvProductCollection : DataServiceEntityCollection<GalsavanHmvProduct>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanHmvProductCollection" /> class.
		/// </summary>
		public GalsavanHmvProductCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanHmvProductCollection" /> class.
		/// </summary>
		/// <param name="products">The <see cref="GalsavanHmvProduct">products</see> to be added to the collection.</param>
		public GalsavanHmvProductCollection(System.Collections.Generic.IEnumerable<GalsavanHmvProduct> products)
			: base(products)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanHmvProductCollection" /> class.
		/// </summary>
		/// <param name="products">The <see cref="GalsavanHmvProduct">products</see> to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanHmvProduct">products</see>.</param>
		public GalsavanHmvProductCollection(System.Collections.Generic.IEnumerable<GalsavanHmvProduct> products, int totalCount)
			: base(products, totalCount)
		{
		}

		#endregion
	}
}
