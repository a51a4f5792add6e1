using System;
using System.IO;
using System.Text;
using System.Web.Mvc;
using Quaroro.OpenSource.IO;
using Quaroro.OpenSource.MVC.HTMLHelpers;

namespace Quaroro.OpenSource.Example
{
    public class PhotoModel
    {
        public string Photo { get; set; }
    }

    /// <summary>
    /// Does an MVC view's part for each ID given: renders the image helpers, then rewinds a stream
    /// that holds the IDs.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Upload: " + HelperFor(new PhotoModel()).UploadImageFor(m => m.Photo));
            foreach (string id in args)
            {
                HtmlHelper<PhotoModel> helper = HelperFor(new PhotoModel { Photo = id });
                Console.WriteLine("Display " + id + ": " + helper.DisplayImageFor(m => m.Photo));
                Console.WriteLine("Edit " + id + ": " + helper.EditImageFor(m => m.Photo));
            }

            Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(string.Join(" ", args)));
            Console.WriteLine("Read: " + new StreamReader(stream).ReadToEnd());
            Streams.RewindStream(ref stream);
            Console.WriteLine("Read after rewind: " + new StreamReader(stream).ReadToEnd());
        }

        // As a view does: the ViewContext and the ViewPage hold the same view data.
        private static HtmlHelper<PhotoModel> HelperFor(PhotoModel model)
        {
            ViewDataDictionary<PhotoModel> viewData = new ViewDataDictionary<PhotoModel>(model);
            ViewContext context = new ViewContext { ViewData = viewData, Writer = Console.Out };
            return new HtmlHelper<PhotoModel>(context, new ViewPage { ViewData = viewData });
        }
    }
}
