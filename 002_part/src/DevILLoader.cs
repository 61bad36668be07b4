using System.Runtime.InteropServices;

/// <summary>
/// P/Invoke over the DevIL image library (libIL), used to write textures as DDS. ILboolean is one
/// byte, ILenum and ILuint are 32-bit unsigned, ILsizei and ILint 32-bit signed.
/// </summary>
public static class DevILLoader
{
    private const string lib = "libIL.so.1";

    [DllImport(lib)]
    public static extern void ilInit();

    [DllImport(lib)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ilEnable(uint mode);

    [DllImport(lib)]
    public static extern void ilSetInteger(uint mode, uint param);

    [DllImport(lib)]
    public static extern void ilGenImages(int num, [Out] uint[] images);

    [DllImport(lib)]
    public static extern void ilBindImage(uint image);

    [DllImport(lib)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ilLoadL(uint type, byte[] lump, uint size);

    [DllImport(lib)]
    public static extern uint ilSaveL(uint type, [Out] byte[] lump, uint size);

    [DllImport(lib)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ilSaveImage([MarshalAs(UnmanagedType.LPUTF8Str)] string fileName);

    [DllImport(lib)]
    public static extern void ilDeleteImages(int num, uint[] images);
}
