// Example: DataServiceClient against the stand-in server (stubs/Servers, started by hand): metadata and a product search.
using System;
using System.Collections.Generic;
using System.Linq;
using DalteRen.DataService;
using ValbeRia.Cache;

namespace DataServiceExample
{
    public static class Program
    {
        /// <summary>
        /// DataServiceExample.exe [stand-in base URL, default http://127.0.0.1:8080/] [search phrase, default ibuprofen]
        /// </summary>
        public static void Main(string[] args)
        {
            var server = args.Length > 0 ? args[0].TrimEnd('/') + "/" : "http://127.0.0.1:8080/";
            var client = new DataServiceClient(server + "pro/rest/pharmindexv2/", server + "medic/1/", "partner",
                server + "dalverex/api/v2/", "token", new MemoryCache());

            var metaData = client.GetMetaData();
            Console.WriteLine($"PRO {metaData.Version}: drugs of {metaData.DatabaseDrugDate:dd.MM.yyyy}, prices of {metaData.DatabasePriceDate:dd.MM.yyyy}");

            // A second argument replaces the default search phrase, and the first argument is then
            // still taken as the server.
            var search = args.Length > 1 ? args[1] : "ibuprofen";
            var result = client.SearchProducts(search, null, null, 0, 20, null, null, false, true, true, true);
            Console.WriteLine($"Search \"{search}\": {result.Products.TotalCount} product(s)");
            foreach (var product in result.Products)
                Console.WriteLine($"  {product.Id}  {product.Name}");
            foreach (var filter in result.Filters)
                Console.WriteLine($"  {filter.Name}: " + string.Join(", ", filter.Values.Select(value => $"{value.Name} ({value.Count})")));
        }

        /// <summary>
        /// The PRO client's cache (catalogs, insurance groups): kept in memory.
        /// </summary>
        private sealed class MemoryCache : ICacheProvider
        {
            /// <summary>
            /// Entries are keyed by requested type and key together, so one key can hold a separate
            /// value for each type.
            /// </summary>
            private readonly Dictionary<(Type, object), object> Data = new Dictionary<(Type, object), object>();

            public bool HasData<T>(object key) => Data.ContainsKey((typeof(T), key));

            /// <summary>
            /// Throws KeyNotFoundException if nothing was stored for that type and key.
            /// </summary>
            public T GetData<T>(object key) => (T)Data[(typeof(T), key)];

            /// <summary>
            /// Overwrites any value already stored under the same type and key.
            /// </summary>
            public void SetData<T>(T data, object key) => Data[(typeof(T), key)] = data;
        }
    }
}
