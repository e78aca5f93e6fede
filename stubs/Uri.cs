// Stand-in for Windows here: the factory of the Windows Runtime class "Windows.Foundation.Uri".
using System;
using System.Runtime.InteropServices;
using static wclCommon.Api.Win.Rt;

namespace wclCommon.Api.Win
{
    internal class wclRtUriFactory : IInspectable, IUriRuntimeClassFactory
    {
        /// <summary>
        /// Parses the text as an absolute URI and hands back a COM reference to it, which the
        /// caller releases. Any other text is refused with E_INVALIDARG.
        /// </summary>
        public int CreateUri(IntPtr Uri, ref IntPtr Instance)
        {
            if (!System.Uri.TryCreate(HStringToString(Uri), UriKind.Absolute, out Uri Result))
                return E_INVALIDARG;

            Instance = Marshal.GetIUnknownForObject(Result);
            return wclConsts.ecOk;
        }
    } //wclRtUriFactory
} //wclCommon.Api.Win
