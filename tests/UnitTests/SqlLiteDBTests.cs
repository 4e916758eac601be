/*
 * Checks the validation, dirty tracking and image handling of the SqlLiteDB entities on objects
 * that no context has seen. The property indexer gives one property's message and Error joins the
 * messages of the failing properties with ", ", in a fixed order. Image tests follow Images and
 * its sorted view OImages through AddImage, RemoveImage and ResetOImages.
 */
using System.Linq;
using SqlLiteDB;
using Xunit;

namespace UnitTests
{
    public class SqlLiteDBTests
    {
        /// <summary>
        /// Fills every text field the product validates, but adds no image, so one message remains.
        /// </summary>
        private static Product FilledProduct()
        {
            return new Product { Name = "Recovery", ShortDescription = "Restores files", Url = "http://localhost/buy?id=1" };
        }

        [Fact]
        public void BlankProductJoinsEveryMessageInPropertyOrder()
        {
            var product = new Product();

            // The expected texts are exact, so changing a message in the entity classes breaks
            // these asserts.
            Assert.Equal("не задан url", product["Url"]);
            // A property without a rule, or one that passes, yields an empty string rather than
            // null.
            Assert.Equal(string.Empty, product["Price"]);
            // All four messages appear, joined by a comma and a space, in the order the properties
            // are checked.
            Assert.Equal("Имя не может быть пустым, не задано короткое описание, не задан url, должен быть хотя бы один скриншот", product.Error);
        }

        [Fact]
        public void ProductWithFieldsAndScreenshotHasNoError()
        {
            var product = FilledProduct();
            // With the text fields set, only the image message is left, which AddImage then
            // clears.
            Assert.Equal("Должен быть хотя бы один скриншот", product.Error);

            product.AddImage(new Image { SortIndex = 1 });

            Assert.Equal(string.Empty, product.Error);
        }

        [Fact]
        public void NamedEntitiesValidateTheirName()
        {
            // A name of only whitespace counts as empty.
            Assert.Equal("Имя не может быть пустым", new Build { Name = " " }.Error);
            Assert.Equal("Имя не может быть пустым", new Category().Error);
            Assert.Equal("Имя не может быть пустым", new CategoryInBuild { SortIndex = 2 }.Error);
            // SortIndex has no rule, so an empty CategoryInBuild reports nothing for it.
            Assert.Equal(string.Empty, new CategoryInBuild()["SortIndex"]);
            Assert.Equal(string.Empty, Build.CreateBuild(1, "Home").Error);
            Assert.Equal(string.Empty, CategoryInBuild.CreateCategoryInBuild(1, 1, 1, 0, "Photos").Error);
        }

        [Fact]
        public void ArticleNeedsTitleAndDocument()
        {
            Assert.Equal("Не загружен документ, Заголовок не может быть пустым", new Article().Error);
            // An empty byte array counts as a loaded document, so only the empty title is
            // reported.
            Assert.Equal("Заголовок не может быть пустым", new Article { Document = new byte[0], Title = "" }.Error);
            Assert.Equal(string.Empty, Article.CreateArticle(1, new byte[] { 1 }, "Backups").Error);
        }

        /// <summary>
        /// Each factory's first argument decides IsDirty: 0 gives true and 5 gives false.
        /// </summary>
        [Fact]
        public void EditsMarkOnlyUnsavedDetachedEntitiesDirty()
        {
            Assert.True(Build.CreateBuild(0, "Home").IsDirty);
            Assert.False(Build.CreateBuild(5, "Home").IsDirty);
            Assert.True(Category.CreateCategory(0, "Photos").IsDirty);
            Assert.False(Category.CreateCategory(5, "Photos").IsDirty);
            Assert.True(CategoryInBuild.CreateCategoryInBuild(0, 1, 1, 3, "Photos").IsDirty);
            Assert.False(CategoryInBuild.CreateCategoryInBuild(5, 1, 1, 3, "Photos").IsDirty);
            Assert.True(Article.CreateArticle(0, new byte[0], "Backups").IsDirty);
            Assert.False(Article.CreateArticle(5, new byte[0], "Backups").IsDirty);

            // Setting BuildID to 0 after creation with a first argument of 5 still leaves IsDirty
            // false, so that value does not control the flag.
            var cib = CategoryInBuild.CreateCategoryInBuild(5, 1, 1, 3, "Photos");
            cib.BuildID = 0;
            Assert.False(cib.IsDirty);
        }

        [Fact]
        public void AddImageAndRemoveImageKeepBothCollectionsInStep()
        {
            var product = new Product();
            var image = new Image { SortIndex = 1 };

            // AddImage must update both collections and set IsDirty, and RemoveImage must take the
            // image out of both.
            product.AddImage(image);

            Assert.Single(product.Images);
            Assert.Single(product.OImages);
            Assert.True(product.IsDirty);

            product.RemoveImage(image);

            Assert.Empty(product.Images);
            Assert.Empty(product.OImages);
        }

        [Fact]
        public void OImagesFollowSortIndexAndRefreshOnlyOnReset()
        {
            var product = new Product();
            // Images are added out of order, 3, 1 and 2, to show that OImages sorts them by
            // SortIndex.
            foreach (var index in new long[] { 3, 1, 2 })
            {
                product.Images.Add(new Image { SortIndex = index });
            }

            Assert.Equal(new long[] { 1, 2, 3 }, product.OImages.Select(i => i.SortIndex));

            // Adding straight to Images bypasses OImages, whose count stays 3 until ResetOImages
            // rebuilds it with the new image first.
            product.Images.Add(new Image { SortIndex = 0 });
            Assert.Equal(3, product.OImages.Count);

            product.ResetOImages();
            Assert.Equal(new long[] { 0, 1, 2, 3 }, product.OImages.Select(i => i.SortIndex));
        }
    }
}
