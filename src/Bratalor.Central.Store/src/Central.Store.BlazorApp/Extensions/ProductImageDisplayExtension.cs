/*
 * Turns a product's image name into a path under the products images folder, for physical and
 * software products alike. A null or empty name gives null rather than a bare folder path.
 */
namespace Bratalor.Central.Store.BlazorApp.Extensions
{
    public static class ProductImageDisplayExtension
    {
        private const string ProductImagesPath = "assets/images/products/";

        public static string GetPhysicalProductImage(string image) => GetProductImage(image);

        public static string GetSoftwareProductImage(string imageUrl) => GetProductImage(imageUrl);

        private static string GetProductImage(string image) =>
            string.IsNullOrEmpty(image) ? null : ProductImagesPath + image;
    }
}
