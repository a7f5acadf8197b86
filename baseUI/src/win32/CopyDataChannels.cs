/*
 * Keeps named data channels for one native window, plus the payload and event types that travel
 * over them. Channels live in the DictionaryBase hashtable under their names, are built with the
 * owner window, and are disposed on removal or clear. CopyDataObjectData wraps a serializable
 * payload with its channel and send time.
 */
using System; 
using System.Collections;
using System.Windows.Forms;

namespace baseUI.win32
{
	public class DataReceivedEventArgs
	{
		private string channelName = "";
		private object data;
		private DateTime sent;
		private DateTime received;

		public string ChannelName
		{
			get
			{
				return channelName;
			}
		}

		public object Data
		{
			get
			{
				return data;
			}
		}

		public DateTime Sent
		{
			get
			{
				return sent;
			}
		}

		public DateTime Received
		{
			get
			{
				return received;
			}
		}

		/// <summary>
		/// Received is stamped with the local time at construction, while Sent comes from the
		/// caller.
		/// </summary>
		internal DataReceivedEventArgs(string channelName, object data, DateTime sent)
		{
			this.channelName = channelName;
			this.data = data;
			this.sent = sent;
			this.received = DateTime.Now;
		}
	}

	public class CopyDataChannels : DictionaryBase
	{
		private NativeWindow owner;

		/// <summary>
		/// Hides the base enumerator so foreach yields CopyDataChannel values instead of
		/// DictionaryEntry pairs.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return Dictionary.Values.GetEnumerator();
		}

		public CopyDataChannel this[int index]
		{
			get
			{
				// Index 0 returns the first channel in hashtable order; negatives and indexes
				// past the last channel return null.
				int cnt = 0;
				CopyDataChannel result = null;

				foreach(CopyDataChannel ch in Dictionary.Values)
				{
					if (cnt++ == index)
					{
						result = ch;
						break;
					}
				}

				return result;
			}
		}

		public CopyDataChannel this[string channelName]
		{
			get
			{
				return (CopyDataChannel)Dictionary[channelName];
			}
		}

		public CopyDataChannel Add(string channelName)
		{
			CopyDataChannel result = new CopyDataChannel(owner, channelName);			
			// Hashtable Add throws ArgumentException when the name is already registered.
			Dictionary.Add(channelName, result);            
			return result;
		}

		public void Remove(string channelName)
		{
			Dictionary.Remove(channelName);
		}

		public bool Contains(string channelName)
		{
			return Dictionary.Contains(channelName);
		}
		
		protected override void OnClear()
		{
			// Each channel is disposed before the base clears the hashtable, while the channels
			// are still reachable.
			foreach(CopyDataChannel ch in Dictionary.Values)
			{
				ch.Dispose();
			}

			base.OnClear ();
		}

		protected override void OnRemoveComplete(object key, object data)
		{
			((CopyDataChannel)data).Dispose();
			base.OnRemove (key, data); 
		}

		internal CopyDataChannels(NativeWindow owner)
		{
			this.owner = owner;
		}
	}


	[Serializable()]
	internal class CopyDataObjectData 
	{
		public object Data;
		public DateTime Sent;
		public string Channel;

		public CopyDataObjectData(object data, string channel)
		{			
			this.Data = data;

			// Only the top-level type's Serializable flag is checked, and null data throws
			// NullReferenceException here.
			if (!(data.GetType().IsSerializable))
				throw new ArgumentException("Data object must be serializable.", "data");

			this.Channel = channel;
			this.Sent = DateTime.Now;
		}
	}
}
