/*
 * Declares what an image record exposes: identifiers and a status string, plus the file's bytes,
 * size, name, extension and content type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace Quaroro.OpenSource.Images
{
    public interface IImageModel
    {
        // Identification
        Guid UniqueId { get; set; }
        Guid TableLink { get; set; }
        string RecordStatus { get; set; }

        //File
        byte[] Source { get; set; }
        int FileSize { get; set; }
        string FileName { get; set; }
        string FileExtension { get; set; }
        string ContentType { get; set; }


    }
}
