/*
 * The tests build an HtmlHelper over a PhotoModel the way a view would, then compare the markup
 * returned by the upload, display and edit image helpers. Each test makes its own helper through
 * HelperFor, so no view data is shared between tests. Together they pin the exact markup, the
 * fallbacks taken for empty arguments, the missing src when the value is null or not a string, and
 * the alt text built from the full field name under a prefix.
 */
using System;
using System.Web.Mvc;
using Quaroro.OpenSource.MVC.HTMLHelpers;
using Xunit;

namespace Quaroro.OpenSource.Tests
{
    public class ImageHelpersTests
    {
        public class PhotoModel
        {
            public string Photo { get; set; }
            public Guid PhotoId { get; set; }
        }

        // As a view does: the ViewContext and the ViewPage hold the same view data.
        private static HtmlHelper<PhotoModel> HelperFor(PhotoModel model, string htmlFieldPrefix = "")
        {
            ViewDataDictionary<PhotoModel> viewData = new ViewDataDictionary<PhotoModel>(model);
            // With the prefix "Owner", the full field name of m.Photo becomes "Owner.Photo", which
            // the last test checks. The empty default leaves it as "Photo".
            viewData.TemplateInfo.HtmlFieldPrefix = htmlFieldPrefix;
            // A StringWriter keeps output off the console. The tests read each helper's markup
            // from its return value instead.
            ViewContext context = new ViewContext { ViewData = viewData, Writer = new System.IO.StringWriter() };
            return new HtmlHelper<PhotoModel>(context, new ViewPage { ViewData = viewData });
        }

        [Fact]
        public void UploadImageForRendersFileInputAndEmptyPreview()
        {
            // The comparison is exact, so attribute order, quoting and the self-closing form must
            // match. With no value set, the preview image has no src.
            Assert.Equal("<div class=\"file-upload\"><input class=\"upload\" id=\"File1\" name=\"imageLoad2\" type=\"file\" />"
                + "<img alt=\"Preview\" height=\"126px\" id=\"imgThumbnail2\" width=\"126px\" /></div>",
                HelperFor(new PhotoModel()).UploadImageFor(m => m.Photo).ToString());
        }

        [Fact]
        public void DisplayImageForRendersImageAddressOfValue()
        {
            Assert.Equal("<img alt=\"Photo\" height=\"126px\" src=\"/Image/GetImage/abc\" width=\"126px\" />",
                HelperFor(new PhotoModel { Photo = "abc" }).DisplayImageFor(m => m.Photo).ToString());
        }

        [Fact]
        public void EditImageForRendersFileInputBesideImageOfValue()
        {
            // This differs from the upload markup only by the src that the value "abc" adds to the
            // preview image.
            Assert.Equal("<div class=\"file-upload\"><input class=\"upload\" id=\"File1\" name=\"imageLoad2\" type=\"file\" />"
                + "<img alt=\"Preview\" height=\"126px\" id=\"imgThumbnail2\" src=\"/Image/GetImage/abc\" width=\"126px\" /></div>",
                HelperFor(new PhotoModel { Photo = "abc" }).EditImageFor(m => m.Photo).ToString());
        }

        [Fact]
        public void EmptyArgumentsStayInUploadButFallBackInDisplayAndEdit()
        {
            HtmlHelper<PhotoModel> helper = HelperFor(new PhotoModel { Photo = "abc" });
            // An empty alt is kept as given in the upload markup. In edit, the same empty alt
            // falls back to "Preview", and in display an empty action and controller still give
            // the /Image/GetImage address.
            Assert.Contains("<img alt=\"\"", helper.UploadImageFor(m => m.Photo, alt: "").ToString());
            Assert.Contains("src=\"/Image/GetImage/abc\"", helper.DisplayImageFor(m => m.Photo, action: "", controller: "").ToString());
            Assert.Contains("<img alt=\"Preview\"", helper.EditImageFor(m => m.Photo, alt: "").ToString());
        }

        [Fact]
        public void ValueThatIsNullOrNotStringLeavesSrcOff()
        {
            HtmlHelper<PhotoModel> noImage = HelperFor(new PhotoModel());
            Assert.DoesNotContain("src=", noImage.DisplayImageFor(m => m.Photo).ToString());
            Assert.DoesNotContain("src=", noImage.EditImageFor(m => m.Photo).ToString());
            // PhotoId holds a value but is a Guid, not a string, so display and edit still leave
            // src off.
            HtmlHelper<PhotoModel> helper = HelperFor(new PhotoModel { PhotoId = Guid.NewGuid() });
            Assert.DoesNotContain("src=", helper.DisplayImageFor(m => m.PhotoId).ToString());
            Assert.DoesNotContain("src=", helper.EditImageFor(m => m.PhotoId).ToString());
        }

        [Fact]
        public void DisplayImageForAltFallsBackToFullHtmlFieldName()
        {
            Assert.Contains("alt=\"Owner.Photo\"",
                HelperFor(new PhotoModel { Photo = "abc" }, "Owner").DisplayImageFor(m => m.Photo).ToString());
        }
    }
}
