/*
 * Builds a clan list row the way its prefab would, feeds it a ClanListElementData through
 * Replicate, and checks the texts and which views are active. Row<T> adds the Image and Button the
 * row needs, makes a Container child, and hangs one child view per field under it, named after the
 * field. Shown and the asserts find those views by the path "Container/" plus the field name. Each
 * test calls GameApp.Running before building the row and destroys the row at the end.
 */
using System.Reflection;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Social
{
	/// <summary>
	/// The rows of the player's clan invites and requests, drawn from their ClanListElementData (the
	/// row's views are wired as a prefab would wire them: each under the row's container).
	/// </summary>
	public class ClanListRowTests
	{
		private static T Row<T>() where T : ClanListElementBase
		{
			var row = new GameObject("Row");
			row.AddComponent<Image>();
			row.AddComponent<Button>();
			var container = new GameObject("Container");
			container.transform.SetParent(row.transform);
			var element = row.AddComponent<T>();
			// Walks T and each base class down to MonoBehaviour. DeclaredOnly on every level
			// reaches private fields declared by base element classes, which a single GetFields
			// call on T would not return.
			for (var type = typeof(T); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					// The _container field gets the Container transform itself, not a child view,
					// so every other view lands under it.
					if (field.Name == "_container")
					{
						field.SetValue(element, container.transform);
						continue;
					}
					// A field that already holds a value when the component is added keeps it, and
					// no view is made for it.
					if (field.GetValue(element) != null)
						continue;
					// Each view is named after its field, which is what makes the
					// "Container/Participants" and "Container/_clanId" lookups below work.
					var view = new GameObject(field.Name);
					view.transform.SetParent(container.transform);
					// GameObject fields get the bare child; Component fields get a new component
					// of their own type on it; Transform fields get nothing assigned.
					if (field.FieldType == typeof(GameObject))
						field.SetValue(element, view);
					else if (typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(Transform))
						field.SetValue(element, view.AddComponent(field.FieldType));
				}
			}
			return element;
		}

		private static bool Shown(Component row, string view)
		{
			// A name with no matching field has no child, so Find returns null and this throws
			// instead of returning false.
			return row.transform.Find("Container/" + view).gameObject.activeSelf;
		}

		[Fact]
		public void RejectedInviteShowsTheClanAndTheRejectedIconAndClickOpensIt()
		{
			Tests.Core.GameApp.Running();
			var row = Row<PlayerInviteRequestListElement>();
			var invite = new PlayerInviteToClan
			{
				Clan = new Clan { Id = 12, Name = "Iron", Abbreviation = "IR", ParticipantsCount = 7, Capacity = 20 },
				Status = ClanMembershipStatus.Rejected
			};
			ClanListElementData clicked = null;
			var data = new ClanListElementData
			{
				ElementType = ClanListElementType.Invite,
				InviteRequest = new ClanInviteRequestUnified(invite),
				OnRowClick = d => clicked = d,
				index = 3
			};

			// Expected below: ParticipantsCount and Capacity join as "7/20", the abbreviation is
			// bracketed as "[IR]", and the id 12 is written as "12"; a rejected invite shows the
			// rejected icon instead of the invite icon and hides the title.
			row.Replicate(data);
			// Clicking the row's Button must hand OnRowClick the same data object that was
			// replicated, checked by Assert.Same.
			row.GetComponent<Button>().onClick.Invoke();

			Assert.Equal("7/20", row.transform.Find("Container/Participants").GetComponent<Text>().text);
			Assert.Equal("[IR]", row.transform.Find("Container/ClanTag").GetComponent<Text>().text);
			Assert.Equal("12", row.transform.Find("Container/_clanId").GetComponent<Text>().text);
			Assert.True(Shown(row, "LeftSideIconRejected"));
			Assert.False(Shown(row, "LeftSideIconInvite"));
			Assert.False(Shown(row, "RowTitle"));
			Assert.Same(data, clicked);
			Object.Destroy(row.gameObject);
		}

		[Fact]
		public void TitleRowShowsOnlyItsTitle()
		{
			Tests.Core.GameApp.Running();
			var row = Row<ClanInviteRequestListElement>();

			row.Replicate(new ClanListElementData { ElementType = ClanListElementType.Title, Title = "Invites" });

			Assert.Equal("Invites", row.transform.Find("Container/RowTitle").GetComponent<Text>().text);
			Assert.True(Shown(row, "RowTitle"));
			Assert.False(Shown(row, "NameLabel"));
			// A title row also turns off the row's background Image.
			Assert.False(row.GetComponent<Image>().enabled);
			Object.Destroy(row.gameObject);
		}
	}
}
