/*
 * Shares either an array of Xamarin.Forms image sources or a single file stream, each with a
 * subject and message.
 */
using System.IO;
using Xamarin.Forms;

namespace MemberMobileApp.Services.Share
{
    public interface IShareService
    {
        void ShareImages(string subject, string message, ImageSource[] images);
        void ShareFile(string subject, string message, string filename, Stream fileStream);
    }
}
