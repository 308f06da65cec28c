/*
 * Serializes a SaveData into a fixed-size buffer, encrypts that buffer with TripleDES into a
 * "_tmp" file, and later copies the temp file over the main path. Loading decrypts the main file
 * into the same buffer and deserializes from it. isLocked lets one write run at a time, copyTmp
 * records that a temp write completed, and fatalError stops later saves and loads. The expected
 * order is save, then swap once the write has finished, while recovery promotes a leftover temp
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using System.Security.Cryptography;
using System.Threading;

namespace app {
	public class Save {
		/// <summary>
		/// The cipher key is each of these bytes XORed with 170, rebuilt into data just before each
		/// encrypt or decrypt.
		/// </summary>
		private static readonly byte[] key = {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F};
		/// <summary>
		/// TripleDES uses an 8-byte block, so the IV is 8 bytes.
		/// </summary>
		private static readonly byte[] vec = {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07};

		private TripleDESCryptoServiceProvider des {get; set;} = new TripleDESCryptoServiceProvider();

		private byte[] buffer;
		/// <summary>
		/// Holds the derived key while a cipher is built, and the completing paths zero it
		/// afterwards.
		/// </summary>
		private byte[] data {get;set;} = new byte[key.Length];
		private int bufferLength {get;set;}
		private string path {get; set;}
		private string path_tmp {get; set;}
		private bool isLocked;
		private bool copyTmp;

		public byte[] bufferI {
			get{return buffer;}
		}

		private bool initialized {get; set;}

		public bool fatalError {get;private set;}
		public string errorLog {get; private set;}

		private CancellationTokenSource token {get; set;}
		private bool isCancellable {get; set;}
		public Save(string path, int bufferLength, bool isCancellable = false) {
			buffer = new byte[bufferLength];
			this.path = path;
			path_tmp = path + "_tmp";
			this.bufferLength = bufferLength;
			this.isCancellable = isCancellable;
		}

		/// <summary>
		/// Replaces the buffer with the caller's array and writes it synchronously. When that write
		/// succeeded, it copies the temp file over the main file.
		/// </summary>
		public void overwrite(byte[] buffer, SaveData save) {
			this.buffer = buffer;
			if(!isLocked) {
				isLocked = true;
				Debug.Log("データの上書きを開始します." + path_tmp + "|" + buffer.Length);
				// copyTmp turns true only when this write finishes, so a failed write copies nothing.
				copyTmp = false;
				writeImmediate();
				if(copyTmp) {
					swapCore();
				}
				isLocked = false;
			} else {
				Debug.Log("ファイルがロックされています");
			}
		}

		private void fatalErrorOccurred(string error) {
			fatalError = true;
			errorLog = error;
		}

		/// <summary>
		/// Decrypts the main file into buffer once. After that, initialized makes it return true
		/// without reading, so later loads parse whatever the buffer holds, including bytes from
		/// later saves.
		/// </summary>
		private bool loadBuffer() {
			if(initialized) {
				return true;
			}
			if(!File.Exists(path)) {
				Debug.Log("ロードするデータが存在しません\n" + path);
				return false;
			}
			for(int i = 0;i<key.Length;i++) {
				data[i] = (byte)(key[i] ^ 170);
			}
			using(FileStream sourceStream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
				using(var decStream = new CryptoStream(sourceStream, des.CreateDecryptor(data, vec), CryptoStreamMode.Read)) {
					// Read may return less than asked, so it is called until the buffer is full or
					// the stream ends.
					int read = 0, n;
					while(read < bufferLength && (n = decStream.Read(buffer, read, bufferLength - read)) > 0) {
						read += n;
					}
				}
			}
			initialized = true;
			return true;
		}

		/// <summary>
		/// Files are removed before cancelling, and a cancelled async write removes them again in
		/// its finally block.
		/// </summary>
		public void delete() {
			deleteCore();
			if(token != null) {
				token.Cancel();
			}
		}
		private void deleteCore() {
			try{
				File.Delete(path);
				File.Delete(path_tmp);
			}catch(System.Exception e){
				Debug.LogWarning("ファイル削除失敗" + e);
			}
		}

		public bool load(SaveData saveData) {
			if(fatalError) {
				return false;
			}
			if(!loadBuffer()) {
				return false;
			}
			using(var memoryStream = new MemoryStream(buffer)) {
				using(var reader = new BinaryReader(memoryStream)) {
					saveData.load(reader);
					reader.Close();
					memoryStream.Close();
				}
			}
			for(int i = 0;i<key.Length;i++) {
				data[i] = 0x00;
			}
			return true;
		}

		/// <summary>
		/// Returns false without writing while a fatal error is recorded or another write holds the
		/// lock, and false when an immediate write fails. A serialization failure sets fatalError,
		/// which blocks every later save and load on this instance.
		/// </summary>
		public bool save(bool immediate, SaveData saveData, int saveOption) {
			if(fatalError) {
				return false;
			}
			if(isLocked) {
				return false;
			}
			isLocked = true;
			try {
				//書き込み依頼
				using(var memoryStream = new MemoryStream(buffer)) {
					using(var writer = new BinaryWriter(memoryStream)) {
						saveData.save(writer, saveOption);
					}
				}
			} catch(System.Exception e) {
				fatalErrorOccurred("バッファへの書き込み中にエラーが発生しました\n" + e);
				isLocked = false;
				return false;
			}
			Debug.Log("バッファへの書き込み完了しました" + Time.frameCount + " " + saveOption);
			if(immediate) {
				writeImmediate();
				isLocked = false;
				// A failed write is recorded in fatalError and reported here.
				return !fatalError;
			} else {
				Debug.Log("非同期書き込みを開始します" + Time.frameCount + " " + saveOption);
				if(isCancellable) {
					token = new CancellationTokenSource();
				}
				// write() is async void, so it returns to this method at its first await. It keeps
				// isLocked true until the file is written, which makes swap wait for it.
				write();
			}

			return true;
		}
		private void writeImmediate() {
			for(int i = 0;i<key.Length;i++) {
				data[i] = (byte)(key[i] ^ 170);
			}
			try {
				using (FileStream stream = new FileStream(path_tmp, FileMode.Create, FileAccess.Write)) {
					using (var encStream = new CryptoStream(stream, des.CreateEncryptor(data, vec), CryptoStreamMode.Write)) {
						// The whole buffer is encrypted, including bytes past what the last
						// serialization wrote.
						encStream.Write(buffer, 0, buffer.Length);
					}
				}
				copyTmp = true;
			} catch(System.Exception e) {
				fatalErrorOccurred("データの同期保存に失敗しました\n" + e);
				return;
			}
			for(int i = 0;i<key.Length;i++) {
				data[i] = 0;
			}
		}

		private async void write() {
			for(int i = 0;i<key.Length;i++) {
				data[i] = (byte)(key[i] ^ 170);
			}
			try {
				using (FileStream stream = new FileStream(path_tmp, FileMode.Create, FileAccess.Write)) {
					using (var encStream = new CryptoStream(stream, des.CreateEncryptor(data, vec), CryptoStreamMode.Write)) {
						if(token != null) {
							await encStream.WriteAsync(buffer, 0, buffer.Length, token.Token);
						} else {
							await encStream.WriteAsync(buffer, 0, buffer.Length);
						}
					}
				}
				copyTmp = true;
			} catch(System.OperationCanceledException) {
				// delete() cancelled the save; finally removes the files, and it is no fatal error.
			} catch(System.Exception e) {
				fatalErrorOccurred("データの非同期保存に失敗しました\n" + e);
			} finally {
				if(token != null) {
					if(token.IsCancellationRequested) {
						Debug.Log("中断セーブをキャンセルしました");
						deleteCore();
					}
					token.Dispose();
					token = null;
				}
			}
			for(int i = 0;i<key.Length;i++) {
				data[i] = 0;
			}
			isLocked = false;
		}

		/// <summary>
		/// Copies the temp file over the main file only when no fatal error is recorded, a temp
		/// write completed and no write is running.
		/// </summary>
		public void swap() {
			if(fatalError) {
				return;
			}
			if(!copyTmp) {
				return;
			}
			if(isLocked) {
				return;
			}
			swapCore();
			copyTmp = false;
		}
		private void swapCore() {
			try {
				File.Copy(path_tmp, path, true);//メインのデータを更新
				Debug.Log("ファイルの書き込みを開始します");
			} catch(System.Exception) {
			}
		}

		/// <summary>
		/// Copies an existing temp file over the main file without checking copyTmp or the lock.
		/// </summary>
		public bool recovery() {
			if(!File.Exists(path_tmp)) {
				return false;
			}
			swapCore();
			return true;
		}
	}
}
