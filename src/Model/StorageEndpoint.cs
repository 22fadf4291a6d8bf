/*
 * Keeps one object of type T as JSON in a single file inside a given folder, reading and writing
 * it through the shared serialization helper. Read and Write catch any exception and log it. Read
 * then falls back to a new T, and Write returns false. The new() constraint is what lets Read
 * return an empty object when the file is missing, cannot be read, or deserializes to null.
 */
using AbCommons.Helper;
using AbLog.Commons.Interfaces;
using System;
using System.IO;

namespace Converter4Video.Model
{
    public class StorageEndpoint<T> where T : new()
    {
        private readonly IAbLog _log;
        private readonly string _sourceFolder;
        private readonly string _storageFullFilePath;

        /// <summary>
        /// Only the folder is checked: a null or empty folder throws ArgumentException. fileName is
        /// combined with the folder as given.
        /// </summary>
        public StorageEndpoint(IAbLog log, string sourceFolder, string fileName)
        {
            if (string.IsNullOrEmpty(sourceFolder))
            {
                throw new ArgumentException("Source folder must not be empty", nameof(sourceFolder));
            }

            _log = log;
            _sourceFolder = sourceFolder;

            _storageFullFilePath = Path.Combine(_sourceFolder, fileName);
        }

        public T Read()
        {
            try
            {
                if (!File.Exists(_storageFullFilePath))
                {
                    return new T();
                }

                Directory.CreateDirectory(_sourceFolder);

                T data = SerializationHelper.JsonDeserializeFromFile<T>(_storageFullFilePath);
                return data != null ? data : new T();
            }
            catch (Exception e)
            {
                _log?.Error("Error reading storage", e);
                return new T();
            }
        }

        public bool Write(T data)
        {
            try
            {
                if (data == null)
                {
                    _log?.Error("Data must not be null");
                    return false;
                }

                // The folder is created first, so writing into a folder that does not exist yet
                // still succeeds.
                Directory.CreateDirectory(_sourceFolder);

                SerializationHelper.JsonSerializeToFile(data, _storageFullFilePath);
                return true;
            }
            catch (Exception e)
            {
                _log?.Error("Error writing storage", e);
                return false;
            }
        }
    }
}
