/*
 * Routes touch input for a sub form into the shared GameForm state. SetTouchValue splits a packed
 * type whose high 16 bits pick the target field, storing the selection and scroll in select_ and
 * scrollValue_ and recomputing status coordinates from both. OnTouchEvent sends component 17 to
 * OnTouchCamera and, in ModeForm 1, turns tab drags or arrow clicks into a wrap-around change of
 * FormX. OnTouchCamera tracks press, drag, click and release to move the pointer or press a
 * button.
 */
namespace form
{
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.math;

public partial class SubForm : MyFormBase{

public  override void SetTouchValue(int type, int value){
// Only the high 16 bits select the case; the payload arrives separately in value.
type = (int)(type & 0xffff0000L);
switch (type) {
case 0x00010000:
	canvas_.KeyClick(1 << value);
break;
case 0x00020000:

		select_ = value;
		if (type_ == 1) {
		}
		else if (GameForm.ModeForm == 1) {
			GameForm.FormY = 1;
			// Items sit two per row from index scrollValue_*2, so select_ 7 with scrollValue_ 2
			// gives offset 3, StatusX 1 and StatusY 1.
			GameForm.StatusX = (select_ - scrollValue_ * 2) % 2;
			GameForm.StatusY = (select_ - scrollValue_ * 2) / 2;
			GameForm.FormPageNow = scrollValue_;
		}
 else {
			// Outside ModeForm 1 the list is one column, and StatusY is the row within the
			// scrolled window.
			GameForm.StatusY = select_ - scrollValue_;
			GameForm.FormY = scrollValue_;
		}
		break;
case 0x000c0000:
	GameForm.MenuSubY = value;
	GameForm.MenuSubTime = 0;
	GameForm.ModeForm = 0;
break;
case 0x000d0000:
	GameForm.YesNoX = value;
break;
case 0x000e0000:
	GameForm.EventYesNo = value;
break;
case 0x000f0000:
	GameForm.StatusX = value;
break;
case 0x00040000:

		// Both coordinates are recomputed from the stored select_, so selection and scroll updates
		// may arrive in either order.
		scrollValue_ = value;

		if (GameForm.ModeForm == 1) {
			GameForm.FormY = 1;
			GameForm.StatusX = (select_ - scrollValue_ * 2) % 2;
			GameForm.StatusY = (select_ - scrollValue_ * 2) / 2;
			GameForm.FormPageNow = scrollValue_;
		}
 else {
			GameForm.StatusY = select_ - scrollValue_;
			GameForm.FormY = scrollValue_;
		}
break;
case 0x00050000:
	GameForm.FormX = value;
break;
case 0x001a0000:

break;
default:
	// The base class receives the masked type, so it never sees the low bits.
	base.SetTouchValue(type, value);
break;
}
}

public  override bool OnTouchEvent(TouchEvent e){
TouchComponent c = (TouchComponent)e.component;
if (e.component.id == 17) {
	OnTouchCamera(e.type, (int)e.component.value, e);
	return false;
}
if (GameForm.ModeForm == 1) {
	bool isTouch = true;
	int dash = 0;
	switch (c.id) {
	case 3:
		if ((c.value & 0xffff0000) != 0x00050000) {
			break;
		}
		if (e.type == TouchEvent.TYPE_UP || e.type == TouchEvent.TYPE_DRAG) {
			// dash is the distance from the current FormX to the tab given by the low 16 bits.
			dash = (int)((c.value & 0xffff) - GameForm.FormX);
		}
		isTouch = false;
		break;
	case 18:
		if (e.type == TouchEvent.TYPE_CLICK) {
			TouchEffect effect = view_.AddEffect(0, c.paintX, c.paintY, (c.value == 16) ? 2 : 3, c);
			if (c.value == 16) {
				effect.vx_ = -10;
				dash = -1;
			}
			 else {
				effect.vx_ = 10;
				dash = 1;
			}
			isTouch = false;
		}
		break;
	}
	if (dash != 0) {
		// Adding 3 before the modulo keeps the result in 0..2 for a negative dash, so FormX 0 with
		// dash -1 becomes 2.
		GameForm.FormX = (GameForm.FormX + dash + 3) % 3;
		GameForm.StatusX = 0;
		GameForm.StatusY = 0;
		GameForm.FormPageNow = 0;
		scrollValue_ = 0;
		select_ = 0;
		// The tab for the new FormX gets an effect, and its absence is tolerated.
		TouchComponent cPre = view_.GetComponent(3, 0x00050000 | GameForm.FormX);
		if (cPre != null) {
			view_.AddEffect(1, cPre.paintX, cPre.paintY, -1, cPre);
		}
	}
	return isTouch;
}
return true;
}

public static int TYPE_PURCHASE {get; internal set;}
public void OnTouchCamera( int type,  int v,  TouchEvent e){
// Offsets are measured from the screen centre and shifted by 120.
int offx = (int)(e.x - view_.GetGameWidth() / 2 + 120);
int offy = (int)(e.y - view_.GetGameHeight() / 2 + 120);
int x = (int)e.x;
int y = (int)e.y;
float dx = e.dx;
float dy = e.dy;
switch (type) {
case TouchEvent.TYPE_DOWN:
	TDragOn = 0;
	TDragStart = 0;
	Log.Info("TYPE_DOWN " + offx + "," + offy, null);
	touchCameraPoint_.RemoveAllElements();
	touchCameraSpeed_.Set(0, 0, 0);
	touchDragCamera_ = true;
	touchBuildDrag_ = false;
	int RRX = view_.GetGameWidth() / 2 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2;
	// The hit rectangle is one seventh of the game size, placed by RRX and the camera divided by
	// 7. A press inside it arms touchBuildDrag_.
	if (KairoMath.CheckHitPointRect(x, y, RRX + GameForm.CameraX / 7, view_.GetGameHeight() / 2 - 60 + GameForm.CameraY / 7, view_.GetGameWidth() / 7, view_.GetGameHeight() / 7)) {
		touchBuildDrag_ = true;
	}
	break;
case TouchEvent.TYPE_GRID_DRAG:
	Log.Info("TYPE_GRID_DRAG " + offx + "," + offy + " " + dx + "," + dy, null);
	if (touchBuildDrag_) {
			// A move of 2 or more on either axis latches TDragStart, so small jitter neither moves
			// the pointer nor counts as a drag.
			if (dx >= 2 || dx <= -2 || dy >= 2 || dy <= -2) {
				TDragStart = 1;
			}
		if (TDragStart == 1) {
		if (dx != 0 || dy != 0) {
				// Multiplying by 7 reverses the one-seventh scale used in the hit test.
				GameForm.PointerX = (offx - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7;
				GameForm.PointerY = (offy - 60) * 7;
			}
		}
	}
	break;
case TouchEvent.TYPE_CLICK:
	Log.Info("TYPE_CLICK " + offx + "," + offy + " " + touchCameraPoint_.Size() + " dx=" + dx + "," + dy, null);
	// A click acts only if no drag started. Inside the rectangle it sends button 1, and outside it
	// it sets the pointer.
	if (TDragStart == 0) {
		if (touchBuildDrag_) {
			canvas_.KeyClick(Canvas.KEY_BUTTON1);
		} else {
			GameForm.PointerX = (offx - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7;
			GameForm.PointerY = (offy - 60) * 7;
		}
	}
	break;
case TouchEvent.TYPE_UP:
	Log.Info("TYPE_UP " + offx + "," + offy + "    " + touchCameraPoint_.Size() + "  dx=" + dx + "," + dy, null);
	// Clearing both flags makes the next press test the rectangle again.
	touchBuildDrag_ = false;
	TDragStart = 0;
	break;
case TouchEvent.TYPE_PINCH:
	// Pinch is only logged and changes no state.
	Log.Info("TYPE_PINCH " + offx + "," + offy, null);
	break;
}
}

public  override int GetHashCode(){

return base.GetHashCode();
}

}
}
