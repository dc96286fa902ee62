/*
 * The roles a block plays for the editor that hosts it: selectable, movable by its outline,
 * resizable within limits, linked to the host's status display, and a source of user-action
 * records. Also the resize mode a resizer starts and the delegates of the selection and
 * user-action events.
 */
using System.Collections;
using System.Drawing;
using CustomDrawing;

namespace BaseBlockControls {
	public enum ResizeMode {
		None,
		Vertical
	}


	public delegate void SelectChangedEventHandler(object Sender, SelectEventArgs e);

	public delegate void SelectChangingEventHandler(object Sender, SelectCancelEventArgs e);

	public delegate void UserActionOccurredEventHandler(object Sender, UserActionEventArgs e);


	public interface ISelectableObject {
		bool Selected { get; }

		Color SelectColor { get; set; }

		void SetSelectState(bool Value);
	}


	public interface IMoveableObject {
		bool DrawsOutline { get; }

		bool DrawOutline(Graphics Gr);

		bool IntersectsWith(Rectangle Rect);

		bool IntersectsWith(Rectangle Rect, Point Offset);

		bool IntersectsWith(Rectangle Rect, Size NewSize);

		bool ApplyOutline(OutlineBase Value);

		OutlineBase GetOutline();
	}


	public interface IResizeableObject {
		Size MaxSize { get; }

		Size MinSize { get; }

		ResizeMode ResizeMode { get; }
	}


	/// <summary>
	/// The host's status display. The host hands it in through SetNotify; the library only keeps
	/// it.
	/// </summary>
	public interface IStatusNotify {
	}


	public interface IStatusNotifier {
		void SetNotify(IStatusNotify obj);

		IStatusNotify StatusNotify { get; }
	}


	public interface IUserActionProvider {
		event UserActionOccurredEventHandler UserActionOccurred;
	}


	/// <summary>
	/// The objects that can be moved on a canvas; SelectList copies the selectable ones.
	/// </summary>
	public class MoveList : ArrayList {
	}
}
