// Stand-in for the file browser the song selection was written against: the current folder, the
// parts of its path from the root, and its subfolders.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class FileBrowser
{
	public string SelectionPattern;
	public string m_currentDirectory;
	public string[] m_currentDirectoryParts;
	public string[] m_directories;
	private string m_newDirectory;

	public FileBrowser()
	{
		SetNewDirectory(Directory.GetCurrentDirectory());
		SwitchDirectoryNow();
	}

	public void SetNewDirectory(string directory) { m_newDirectory = directory; }

	public void SwitchDirectoryNow()
	{
		m_currentDirectory = Path.GetFullPath(m_newDirectory);
		var parts = new List<string>();
		for (var d = new DirectoryInfo(m_currentDirectory); d != null; d = d.Parent)
			parts.Insert(0, d.Name);
		m_currentDirectoryParts = parts.ToArray();
		m_directories = Directory.GetDirectories(m_currentDirectory).Select(Path.GetFileName).OrderBy(n => n).ToArray();
	}
}
