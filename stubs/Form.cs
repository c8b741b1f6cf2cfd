// Stand-in for the engine's form layer (kairo.unity.form): a stack of forms. Each frame the top
// form's Update runs, then every form paints, bottom first. The program ends when it is empty.
using System.Collections.Generic;
using kairo.unity.surface;
using kairo.unity.ui;

namespace kairo.unity.form
{
	public class Form
	{
		public Canvas canvas_;
		public GameView view_;
		public FormManager formMan_;
		public int wait_;
		public bool untilActiveHide_;
		public string[] softLabels_ = new string[4];

		public virtual bool Update() { return true; }
		public virtual bool Finish() { return true; }
		public virtual bool Resume() { return true; }
		public virtual void Paint(Graphics g) { }
		public virtual bool OnTouchEvent(TouchEvent e) { return true; }

		/// <summary>A value without a tag (high 16 bits) clicks the key of that code.</summary>
		public virtual void SetTouchValue(int type, int value)
		{
			if ((type >> 16) == 0)
			{
				canvas_.KeyClick(1 << value);
			}
		}

		public bool Push(Form form)
		{
			formMan_.Push(form);
			return true;
		}

		public bool Pop()
		{
			formMan_.Pop(this);
			return true;
		}

		public void SetSoftLabel(string left, string right, string left2, string right2)
		{
			softLabels_ = new string[] { left, right, left2, right2 };
		}
	}

	public class FormManager
	{
		public readonly List<Form> forms_ = new List<Form>();
		public readonly Canvas canvas_ = new Canvas();
		public readonly GameView view_ = new GameView();
		public readonly Graphics graphics_ = new Graphics();

		public FormManager()
		{
			GameView.current_ = view_;
		}

		public Form Top { get { return forms_.Count > 0 ? forms_[forms_.Count - 1] : null; } }

		public void Push(Form form)
		{
			form.canvas_ = canvas_;
			form.view_ = view_;
			form.formMan_ = this;
			forms_.Add(form);
		}

		public void Pop(Form form)
		{
			forms_.Remove(form);
			form.Finish();
			if (Top != null)
			{
				Top.Resume();
			}
		}

		public void PopAll()
		{
			while (Top != null)
			{
				Pop(Top);
			}
		}

		/// <summary>One frame; false once the stack is empty.</summary>
		public bool Frame()
		{
			if (Top == null)
			{
				return false;
			}
			Top.Update();
			canvas_.ClearKeyBuffer();
			DrawAllForms();
			return Top != null;
		}

		public void DrawAllForms()
		{
			GameView.current_ = view_;
			graphics_.Reset();
			view_.touches_.Clear();
			foreach (Form form in forms_.ToArray())
			{
				form.Paint(graphics_);
			}
		}

		public void Tap(int x, int y)
		{
			if (Top != null)
			{
				view_.Tap(Top, x, y);
			}
		}

		public void Drag(int x1, int y1, int x2, int y2)
		{
			if (Top != null)
			{
				view_.Drag(Top, x1, y1, x2, y2);
			}
		}
	}
}
