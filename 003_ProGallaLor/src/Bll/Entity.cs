/*
 * Declares a callback taking a success flag and a file path, and a Device enum with explicit
 * values whose default, 0, is All.
 */
namespace Pro.GallaLor.Bll
{
    public delegate void OnDownloadFinished(bool isSuccessed,string filePath);

    public enum Device {All = 0, PC = 1, Mobile = 2}
}
