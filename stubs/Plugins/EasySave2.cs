// Stand-in for Easy Save 2 (ES2): one value a plain-text file; relative paths under persistentDataPath; the "?..." query is ignored.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2 {
	static string FilePath(string path) {
		int q = path.IndexOf('?');
		return Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
	}
	public static void Save<T>(T data, string path) {
		string file = FilePath(path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, Convert.ToString(data, CultureInfo.InvariantCulture));
	}
	public static T Load<T>(string path) {
		return (T)Convert.ChangeType(File.ReadAllText(FilePath(path)), typeof(T), CultureInfo.InvariantCulture);
	}
	public static bool Exists(string path) { return File.Exists(FilePath(path)); }
	public static void Delete(string path) { File.Delete(FilePath(path)); }
}
