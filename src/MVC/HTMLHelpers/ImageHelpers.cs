/*
 * Extension methods on HtmlHelper that render image markup for MVC views. UploadImageFor emits a
 * div holding a file input and an img preview with no source. DisplayImageFor emits a lone img.
 * EditImageFor combines the two. DisplayImageFor and EditImageFor read the bound property's value
 * through ModelMetadata. When ObjectValidation.IsStringType accepts that value's type, they point
 * the img src at /controller/action/value.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Helpers;
using System.ComponentModel.DataAnnotations;
using System.Web.UI;
using Quaroro.OpenSource.CustomValidation;
using System.Globalization;

namespace Quaroro.OpenSource.MVC.HTMLHelpers
{
    public static class ImageHelpers
    {
        /// <summary>
        /// Only null arguments take defaults here, so an empty string is kept and rendered as an
        /// empty value. Every call that leaves id and imgId unset emits the same ids, File1 and
        /// imgThumbnail2. Two such calls on one page therefore produce elements with duplicate ids
        /// unless distinct values are passed.
        /// </summary>
        public static MvcHtmlString UploadImageFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, string id = null, string name = null, string cssclass = null, string alt = null, string imgId = null, string height = null, string width = null)
        {
            if (cssclass == null)
            {
                cssclass = "upload";
            }
            if (id == null)
            {
                id = "File1";
            }
            if (name == null)
            {
                name = "imageLoad2";
            }
            if (alt == null)
            {
                alt = "Preview";
            }
            if (imgId == null)
            {
                imgId = "imgThumbnail2";
            }
            if (height == null)
            {
                height = "126px";
            }
            if (width == null)
            {
                width = "126px";
            }

            TagBuilder input = new TagBuilder("input");
            input.AddCssClass(cssclass);
            input.MergeAttribute("name", name);
            input.MergeAttribute("id", id);
            input.MergeAttribute("type", "file");

            TagBuilder img = new TagBuilder("img");
            img.MergeAttribute("alt", alt);
            img.MergeAttribute("id", imgId);
            img.MergeAttribute("height", height);
            img.MergeAttribute("width", width);

            TagBuilder div = new TagBuilder("div");
            div.AddCssClass("file-upload");
            // The input is added before the img, so the file chooser comes first and the preview
            // follows it. SelfClosing renders each element as a void tag such as <input ... />.
            // div.ToString then wraps both in the div's own start and end tags.
            div.InnerHtml += input.ToString(TagRenderMode.SelfClosing);
            div.InnerHtml += img.ToString(TagRenderMode.SelfClosing);

            return MvcHtmlString.Create(div.ToString());
        }

        /// <summary>
        /// Unlike UploadImageFor, every optional argument here falls back to its default when it is
        /// either null or empty.
        /// </summary>
        public static MvcHtmlString DisplayImageFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, string alt = null, string action = null, string controller = null, string actionParameterName = null, string height = null, string width = null)
        {
            if (string.IsNullOrEmpty(alt))
            {
                string expressionText = ExpressionHelper.GetExpressionText(expression);
                // The alt text falls back to the field's full HTML name, prefix included. For m =>
                // m.Photo rendered under the prefix Item, alt becomes Item.Photo.
                alt = helper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(expressionText);

            }
            if (string.IsNullOrEmpty(height))
            {
                height = "126px";
            }
            if (string.IsNullOrEmpty(width))
            {
                width = "126px";
            }
            if (string.IsNullOrEmpty(actionParameterName))
            {
                actionParameterName = "id";
            }
            if (string.IsNullOrEmpty(action))
            {
                action = "GetImage";
            }
            if (string.IsNullOrEmpty(controller))
            {
                controller = "Image";
            }
            // Evaluates the expression against the current ViewData, so metaData.Model holds the
            // property's current value for this view.
            var metaData = ModelMetadata.FromLambdaExpression(expression, helper.ViewData);

            var value = metaData.Model;
            // A null model value has no type, so, like a value that is not a string, it leaves src off.
            var valueType = value == null ? null : value.GetType();
            String methodUrl = null;
            if (ObjectValidation.IsStringType(valueType))
            {
                // With the default controller and action and a value of abc, methodUrl becomes
                // /Image/GetImage/abc. The value is placed as the last path segment, and
                // TagBuilder attribute-encodes the whole path when it renders the tag.
                methodUrl = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/{2}", controller, action, value);
            }
            TagBuilder img = new TagBuilder("img");
            img.MergeAttribute("alt", alt);
            if (methodUrl != null)
            {
                img.MergeAttribute("src", methodUrl);
            }
            img.MergeAttribute("height", height);
            img.MergeAttribute("width", width);
            // The img is returned alone, with no wrapping div and no id, unlike the markup from
            // the other two helpers.
            return MvcHtmlString.Create(img.ToString(TagRenderMode.SelfClosing));

        }

        /// <summary>
        /// Builds the same div as UploadImageFor, but also sets the preview's src from the bound
        /// value, so a stored image shows before a new file is chosen. Defaults apply on null or
        /// empty, as in DisplayImageFor. The alt text, however, defaults to Preview instead of the
        /// field name.
        /// </summary>
        public static MvcHtmlString EditImageFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, string id = null, string name = null, string cssclass = null, string alt = null, string imgId = null, string height = null, string width = null, String action = null, String controller = null)
        {

            if (string.IsNullOrEmpty(cssclass))
            {
                cssclass = "upload";
            }
            if (string.IsNullOrEmpty(id))
            {
                id = "File1";
            }
            if (string.IsNullOrEmpty(name))
            {
                name = "imageLoad2";
            }
            if (string.IsNullOrEmpty(alt))
            {
                alt = "Preview";
            }
            if (string.IsNullOrEmpty(imgId))
            {
                imgId = "imgThumbnail2";
            }
            if (string.IsNullOrEmpty(height))
            {
                height = "126px";
            }
            if (string.IsNullOrEmpty(width))
            {
                width = "126px";
            }
            if (string.IsNullOrEmpty(action))
            {
                action = "GetImage";
            }
            if (string.IsNullOrEmpty(controller))
            {
                controller = "Image";
            }
            var metaData = ModelMetadata.FromLambdaExpression(expression, helper.ViewData);

            var value = metaData.Model;
            // As in DisplayImageFor, a null model value leaves src off, so a record with no image
            // yet shows an empty preview.
            var valueType = value == null ? null : value.GetType();
            String methodUrl = null;
            if (ObjectValidation.IsStringType(valueType))
            {
                methodUrl = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/{2}", controller, action, value);
            }
            TagBuilder input = new TagBuilder("input");
            input.AddCssClass(cssclass);
            input.MergeAttribute("name", name);
            input.MergeAttribute("id", id);
            input.MergeAttribute("type", "file");

            TagBuilder img = new TagBuilder("img");
            img.MergeAttribute("alt", alt);
            img.MergeAttribute("id", imgId);
            img.MergeAttribute("height", height);
            img.MergeAttribute("width", width);
            // Src is merged only when a URL was built. Otherwise the img carries no src attribute
            // at all, rather than an empty one.
            if (methodUrl != null)
            {
                img.MergeAttribute("src", methodUrl);
            }

            TagBuilder div = new TagBuilder("div");
            div.AddCssClass("file-upload");
            div.InnerHtml += input.ToString(TagRenderMode.SelfClosing);
            // The order matches UploadImageFor: the file input first, then the preview img. Script
            // or styles that locate the preview by position after the input see the same structure
            // from both helpers.
            div.InnerHtml += img.ToString(TagRenderMode.SelfClosing);

            return MvcHtmlString.Create(div.ToString());


        }
    }
}
