namespace ZenvaTia {
	using System;
	using System.IO;
	
	using Ionic.Zip;
	
	public class ReadZip {
		public ReadZip() {
		}
		public static bool Unzip(string zipFileSource, string zipSaveDir) {
			
			// Ensure the zip file exists before we continue
			if (!File.Exists(zipFileSource)) {
				return false;
			}
			
			// Unzip it to the desired location
			try {
				// Ionic.Zip.ZipFile
				using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFileSource)) {
					// Every entry must land inside the specified directory
					string baseDir = Path.GetFullPath(string.IsNullOrEmpty(zipSaveDir) ? "." : zipSaveDir);
					// The trailing separator stops a sibling folder with the same prefix from
					// passing the StartsWith check.
					if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())) {
						baseDir += Path.DirectorySeparatorChar;
					}
					// Every entry is checked before anything is written, so one escaping path
					// rejects the whole archive.
					foreach (ZipEntry entry in zip) {
						string target = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
						if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)) {
							return false;
						}
					}
					// Extracts all of the files and stores them in the specified directory
					zip.ExtractAll(zipSaveDir);
				}
				
				// Operation was successful, return true
				return true;
			} catch (Exception) {
				// The zip not exist or is invalid
				
			}
			
			// The operation was not successful()
			return false;

		}
		
		
	}
}
