namespace Bratalor.Central.Store.BlazorApp.Extensions
{
    public static class ProductImageDisplayExtension
    {
        private const string ProductImagesPath = "assets/images/products/";

        public static string GetPhysicalProductImage(string image) =>
            string.IsNullOrEmpty(image) ? null : ProductImagesPath + image;

        public static string GetSoftwareProductImage(string imageUrl) =>
            string.IsNullOrEmpty(imageUrl) ? null : ProductImagesPath + imageUrl;
    }
}
