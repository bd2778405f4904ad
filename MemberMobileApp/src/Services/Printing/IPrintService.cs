/*
 * Prints either a document stream or a front-and-back image pair, each under a file name.
 */
using System.IO;

namespace MemberMobileApp.Services.Printing
{
    public interface IPrintService
    {
        void Print(Stream inputStream, string fileName);
        void PrintImage(Stream imageFront, Stream imageBack, string fileName);
    }
}
