/*
 * Declares the dual COM interface for connecting to an Exchange server with a version number,
 * credentials and URL, and for registering a folder path under a long id;
 * OfficeMail.UploadMIMEEmail resolves its target folder from such an id through
 * OfficeConnection.FolderList.
 */
using System;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("88981984-F631-40EE-A5CF-363F1E24BB16")]
    public interface IOfficeConnection
    {
        bool connectToExchange(int eVer, String username, String password,String url);
        bool addFolderTree(long id, String path);
    }
}
