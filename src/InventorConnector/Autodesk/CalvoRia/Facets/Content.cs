/*
 * Content facet holding document fields as content_* keys in the JSON shared with Core, a
 * content_meta string map, and an optional edit timer. StartDocumentEditTimer records a tick
 * count, and each later Build writes the time elapsed since then into content_meta before
 * returning the shared data.
 */
namespace Autodesk.CalvoRia.Facets
{
	internal class Content : Base
	{
		public string ContentId
		{
			get { return (string)Data["content_id"]; }
			set { Data["content_id"] = value; }
		}
		public string ContentLocale
		{
			get { return (string)Data["content_locale"]; }
			set { Data["content_locale"] = value; }
		}
		public string ContentCountry
		{
			get { return (string)Data["content_country"]; }
			set { Data["content_country"] = value; }
		}
		public string ContentTranslation
		{
			get { return (string)Data["content_translation"]; }
			set { Data["content_translation"] = value; }
		}
		public string ContentType
		{
			get { return (string)Data["content_type"]; }
			set { Data["content_type"] = value; }
		}
		public string ContentName
		{
			get { return (string)Data["content_name"]; }
			set { Data["content_name"] = value; }
		}
		public string ContentParent
		{
			get { return (string)Data["content_parent"]; }
			set { Data["content_parent"] = value; }
		}
		public string ContentRoot
		{
			get { return (string)Data["content_root"]; }
			set { Data["content_root"] = value; }
		}
		public int ContentParts
		{
			get { return (int)Data["content_parts"]; }
			set { Data["content_parts"] = value; }
		}
		public long ContentSize
		{
			get { return (long)Data["content_size"]; }
			set { Data["content_size"] = value; }
		}
		public string ContentHash
		{
			get { return (string)Data["content_hash"]; }
			set { Data["content_hash"] = value; }
		}
		/// <summary>
		/// Passing no value removes the key, and content_meta goes when it empties.
		/// </summary>
		public void SetContentMeta(string key, string value = null)
		{
			SetMapKeyValue("content_meta", key, value);
		}
		public string GetContentMeta(string key)
		{
			return GetMapKeyValue("content_meta", key);
		}
		public string ContentCreateTime
		{
			get { return (string)Data["content_create_time"]; }
			set { Data["content_create_time"] = value; }
		}
		public string ContentPublishTime
		{
			get { return (string)Data["content_publish_time"]; }
			set { Data["content_publish_time"] = value; }
		}
		public void StartDocumentEditTimer()
		{
			m_docStartTimestamp = CommonUtil.GetTickCount();
		}
		/// <summary>
		/// With a start tick of 1000 and a Build at 3500, content_meta gets
		/// document_editing_length_ms = "2500"; the start is not reset, so a later Build overwrites
		/// it with the longer span from the same start.
		/// </summary>
		public override JsonValue Build()
		{
			if (m_docStartTimestamp != 0)
			{
				long docEndTimeStamp = CommonUtil.GetTickCount();
				long docEditMsDuration = docEndTimeStamp - m_docStartTimestamp;
				SetContentMeta("document_editing_length_ms", docEditMsDuration.ToString());
			}
			return base.Build();
		}

		/// <summary>
		/// Zero means the timer was never started, and Build then adds no duration.
		/// </summary>
		private long m_docStartTimestamp = 0;
	}
}
