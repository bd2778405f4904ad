// The tests run one at a time: the phone stand-in (stubs/Host) drives the one Xamarin.Forms Application of the
// process, whose state is static.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
