/*
 * Holds a request together with flags for completion and cache origin.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace HTTP
{
	public class DiskCacheOperation
	{
		public bool isDone;
		public bool fromCache;
		public Request request;
	}
}
