/*
 * Checks the XML shape of messages in both directions. Send serializes an object with
 * XmlSerializer into a string whose declaration says utf-8 and whose root has no namespace
 * attributes. Read parses a body back into a chosen type, or gives null when the root element does
 * not belong to that type. The login test checks both directions, and the error test checks that
 * an error body is never taken for a session message.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using BattleMechs.Client.Message;
using Xunit;

namespace Tests.Messages
{
	/// <summary>
	/// The XmlSerializer shape AbstractResource sends and reads (AbstractResource itself waits for
	/// the game's foundation): root named by the message, no xsi/xsd namespaces, utf-8.
	/// </summary>
	public class XmlShapeTests
	{
		/// <summary>
		/// StringWriter reports UTF-16 by default, and the serializer writes the writer's Encoding
		/// into the XML declaration, so this override is what makes the declaration say utf-8.
		/// </summary>
		private sealed class Utf8Writer : StringWriter
		{
			public override Encoding Encoding { get { return Encoding.UTF8; } }
		}

		private static string Send(object message)
		{
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
			// default xsi and xsd declarations, which the DoesNotContain("xmlns") check relies on.
			ns.Add("", "");
			using (StringWriter writer = new Utf8Writer())
			{
				new XmlSerializer(message.GetType()).Serialize(writer, message, ns);
				return writer.ToString();
			}
		}

		private static T Read<T>(string body) where T : class
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (XmlReader reader = XmlReader.Create(new StringReader(body)))
			{
				// CanDeserialize tests whether the reader's root element matches the type's root,
				// so a body of another message type yields null instead of throwing.
				return serializer.CanDeserialize(reader) ? (T)serializer.Deserialize(reader) : null;
			}
		}

		[Fact]
		public void LoginOutSessionIn()
		{
			LoginMessage login = new LoginMessage { identityType = "DEVICE", identityId = "dev-1", EulaChecked = true, InstallIds = new Collection<string> { "a", "b" } };

			string body = Send(login);

			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", body);
			Assert.Contains("<loginMessage>", body);
			Assert.DoesNotContain("xmlns", body);
			// Collection items are written as repeated elements named after the property, so "a"
			// gets its own installIds element.
			Assert.Contains("<installIds>a</installIds>", body);
			Assert.Equal("dev-1", Read<LoginMessage>(body).identityId);

			SessionMessage session = Read<SessionMessage>("<?xml version=\"1.0\" encoding=\"utf-8\"?><sessionMessage><playerId>p1</playerId><sessionId>s-9</sessionId></sessionMessage>");
			Assert.Equal("p1", session.playerId);
			Assert.Equal("s-9", session.sessionId);
		}

		[Fact]
		public void ErrorBodyReadsAsErrorMessageOnly()
		{
			string body = Send(new ErrorMessage(ResponseError.WRONG_SESSION_ID));

			Assert.Contains("<errorMessage>", body);
			// The root here is errorMessage, so reading it as a SessionMessage gives null rather
			// than an empty session.
			Assert.Null(Read<SessionMessage>(body));
			ErrorMessage error = Read<ErrorMessage>(body);
			Assert.Equal("WRONG_SESSION_ID", error.code);
			Assert.Equal(new[] { "WRONG_SESSION_ID" }, error.codes);
		}
	}
}
