/*
 * Names FTP operations, from listing and transfers to directory creation and deletion.
 */
namespace DORSAREN
{
	public enum FtpAction 
	{ 
		ListDirectory, 
		ListDirectoryDetail, 
		Upload, 
		Download, 
		FtpDelete, 
		FtpFileExists, 
		GetFileSize, 
		FtpRename, 
		FtpCreateDirectory, 
		FtpDeleteDirectory 
	}
}
