using Game.Mail;

namespace Game.LOD
{
	/// <summary>
	/// Posted each time a quality setting is applied, with the properties now in force.
	/// </summary>
	public class QualityChangedMail : MailMessage
	{
		public QualityChangedMail(QualityProperties props)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<QualityChangedMail>())
		{
			this.props = props;
		}

		public QualityProperties props { get; private set; }
	}
}
