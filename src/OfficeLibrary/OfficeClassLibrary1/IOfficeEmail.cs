/*
 * Declares the dual COM interface implemented by OfficeMail: a caller sets the .eml path and
 * optional MAPI properties, then calls UploadMIMEEmail with a folder id, which returns "true" or
 * an error string.
 */
using System;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [GuidAttribute("6758346E-C192-4F15-9B67-F7D765BFBDF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeEmail
    {
       String UploadMIMEEmail(long id);
       void setRTFBody(String rtfBody);
       void setEmlPath(string emlPath);
       bool setExtendedProperty(int tag, int dataType, object value);
       void setMessageFlags(int flag);
       void setReceivedTime(DateTime receivedDate);
       void setImportance(int importance);

    }
}
