// Stand-in for the Steam Workshop upload (Steamworks UGC: create an item, set its title and
// description, submit its content). No Steam here: an upload copies the package into
// Library/SteamWorkshop/<id>/ of the project, writes the title and description beside it in
// item.txt, and answers the new item's id (1, 2, ... one above the highest id there).
using System.IO;

public static class SteamWorkshop {
	public static ulong upload(string packagePath, string title, string description) {
		if (!File.Exists(packagePath)) throw new FileNotFoundException("No package to upload at " + packagePath, packagePath);
		string root = Path.Combine(Directory.GetCurrentDirectory(), "Library", "SteamWorkshop");
		ulong id = 1, n;
		if (Directory.Exists(root))
			foreach (string dir in Directory.GetDirectories(root))
				if (ulong.TryParse(Path.GetFileName(dir), out n) && n >= id) id = n + 1;
		string folder = Path.Combine(root, id.ToString());
		Directory.CreateDirectory(folder);
		File.Copy(packagePath, Path.Combine(folder, Path.GetFileName(packagePath)));
		File.WriteAllText(Path.Combine(folder, "item.txt"), "title: " + title + "\ndescription: " + description + "\n");
		return id;
	}
}
