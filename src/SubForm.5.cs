using System;
using kairo.unity.graphics;
using kairo.unity.math;
using kairo.unity.util;

namespace form
{
	public partial class SubForm
	{
		public static readonly string[] BUTTONSTR_HAI_IIE = { "はい", "いいえ" };
		public int TSubMenuX;
		public int TSubMenuY;
		public int TDragOn;
		public int TDragStart;
		public int ZenkaiForm = -1;
		private Offscreen miniMap;
		private bool touchBuildDrag_;
		private bool touchDragCamera_;
		private Vector touchCameraPoint_ = new Vector();
		private Vector3 touchCameraSpeed_ = new Vector3();
		private string message_;

		public SubForm(int type)
		{
			type_ = type;
		}

		public static SubForm MakeDialog(string message, string[] buttons, int type)
		{
			SubForm dialog = new SubForm(type);
			dialog.message_ = message;
			dialog.selectButtons_ = buttons;
			return dialog;
		}

		private void Update1() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update2() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update3() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update4() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update5() { throw new NotImplementedException("issue 5: keys move through the menus"); }
	}
}
