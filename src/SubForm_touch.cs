namespace form
{
using System;using System.Collections;
using kairo.unity.surface;
using kairo.unity.util;
using kairo.unity.math;

public partial class SubForm : MyFormBase{

public  override void SetTouchValue(int type, int value){
// Only the high 16 bits pick the action; the low bits are dropped, so the default branch passes
// the masked type to the base.
type = (int)(type & 0xffff0000L);
switch (type) {
case (int)0x00010000:
	canvas_.KeyClick(1 << (int)value);
break;
case (int)0x00020000:

		select_ = (int)value;
		if (type_ == 1) {
		}
		else if (GameForm.ModeForm == 1) {
			GameForm.FormY = 1;
			// Two items per row: with select_ 7 and scrollValue_ 2, 7 - 4 = 3 gives StatusX 1 and
			// StatusY 1.
			GameForm.StatusX = (int)((select_ - scrollValue_ * 2) % 2);
			GameForm.StatusY = (int)((select_ - scrollValue_ * 2) / 2);
			GameForm.FormPageNow = scrollValue_;
		}
 else {
			GameForm.StatusY = (int)(select_ - scrollValue_);
			GameForm.FormY = (int)scrollValue_;
		}
		break;
case (int)0x000c0000:
	GameForm.MenuSubY = (int)value;
	GameForm.MenuSubTime = 0;
	GameForm.ModeForm = (int)0;
break;
case (int)0x000d0000:
	GameForm.YesNoX = (int)value;
break;
case (int)0x000e0000:
	GameForm.EventYesNo = (int)value;
break;
case (int)0x000f0000:
	GameForm.StatusX = (int)value;
break;
case (int)0x00040000:

		scrollValue_ = (int)value;

		if (GameForm.ModeForm == 1) {
			GameForm.FormY = (int)1;
			GameForm.StatusX = (int)((select_ - scrollValue_ * 2) % 2);
			GameForm.StatusY = (int)((select_ - scrollValue_ * 2) / 2);
			GameForm.FormPageNow = scrollValue_;
		}
 else {
			GameForm.StatusY = (int)(select_ - scrollValue_);
			GameForm.FormY = (int)scrollValue_;
		}
break;
case (int)0x00050000:
	GameForm.FormX = (int)value;
break;
case (int)0x001a0000:

break;
default:
	base.SetTouchValue(type, (int)value);
break;
}
}

public  override bool OnTouchEvent(TouchEvent e){
TouchComponent c = (TouchComponent)e.component;
if (e.component.id == 17) {
	OnTouchCamera((int)e.type, (int)e.component.value, e);
	return false;
}
if (GameForm.ModeForm == 1) {
	bool isTouch = true;
	int dash = 0;
	switch (c.id) {
	case 3:
		// Only tab components are handled here; their low 16 bits hold the tab index.
		if ((c.value & (long)0xffff0000) != (long)0x00050000) {
			break;
		}
		if (e.type == TouchEvent.TYPE_UP || e.type == TouchEvent.TYPE_DRAG) {
			dash = (int)((c.value & (int)0xffff) - GameForm.FormX);
		}
		isTouch = false;
		break;
	case 18:
		if (e.type == TouchEvent.TYPE_CLICK) {
			TouchEffect effect = view_.AddEffect(0, (int)c.paintX, (int)c.paintY, (int)((c.value == 16) ? 2 : 3), c);
			if (c.value == 16) {
				effect.vx_ = (float)(float)-10;
				dash = (int)-1;
			}
			 else {
				effect.vx_ = (float)(float)10;
				dash = (int)1;
			}
			isTouch = false;
		}
		break;
	}
	// Changing tab resets the selection and scroll, so the new tab opens on its first page.
	if (dash != 0) {
		// Adding 3 keeps the tab index in 0..2 when moving left, so FormX 0 with dash -1 becomes
		// 2.
		GameForm.FormX = (int)((GameForm.FormX + dash + 3) % 3);
		GameForm.StatusX = (int)0;
		GameForm.StatusY = (int)0;
		GameForm.FormPageNow = (int)0;
		scrollValue_ = (int)0;
		select_ = (int)0;
		TouchComponent cPre = view_.GetComponent(3, (int)(0x00050000 | GameForm.FormX));
		if (cPre != null) {
			view_.AddEffect(1, (int)cPre.paintX, (int)cPre.paintY, (int)-1, cPre);
		}
	}
	return isTouch;
}
return true;
}

public static int TYPE_PURCHASE {get; internal set;}
public void OnTouchCamera( int type,  int v,  TouchEvent e){
int offx = (int)(e.x - view_.GetGameWidth() / 2 + 120);
int offy = (int)(e.y - view_.GetGameHeight() / 2 + 120);
int x = (int)e.x;
int y = (int)e.y;
float dx = (float)e.dx;
float dy = (float)e.dy;
switch (type) {
case TouchEvent.TYPE_DOWN:
	TDragOn = (int)0;
	TDragStart = (int)0;
	Log.Info("TYPE_DOWN " + offx + "," + offy, null);
	touchCameraPoint_.RemoveAllElements();
	touchCameraSpeed_.Set((float)(float)0, (float)(float)0, (float)(float)0);
	touchDragCamera_ = (bool)true;
	touchBuildDrag_ = (bool)false;
	int RRX = (int)(view_.GetGameWidth() / 2 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2);
	// Dragging moves the pointer only if the press lands inside the minimap viewport, which is
	// drawn at 1/7 scale.
	if (KairoMath.CheckHitPointRect(x, y, RRX + GameForm.CameraX / 7, view_.GetGameHeight() / 2 - 60 + GameForm.CameraY / 7, view_.GetGameWidth() / 7, view_.GetGameHeight() / 7)) {
		touchBuildDrag_ = (bool)true;
	}
	break;
case TouchEvent.TYPE_GRID_DRAG:
	Log.Info("TYPE_GRID_DRAG " + offx + "," + offy + " " + dx + "," + dy, null);
	if (touchBuildDrag_) {
			// Dragging starts only once a move reaches 2 pixels on either axis. Smaller moves
			// still count as a click.
			if (dx >= (float)(float)2 || dx <= (float)(float)-2 || dy >= (float)(float)2 || dy <= (float)(float)-2) {
				TDragStart = (int)1;
			}
		if (TDragStart == 1) {
		if (dx != 0 || dy != 0) {
				// Scales minimap offsets back up by 7, the inverse of the viewport drawing above.
				GameForm.PointerX = (int)((offx - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7);
				GameForm.PointerY = (int)((offy - 60) * 7);
			}
		}
	}
	break;
case TouchEvent.TYPE_CLICK:
	Log.Info("TYPE_CLICK " + offx + "," + offy + " " + touchCameraPoint_.Size() + " dx=" + dx + "," + dy, null);
	// A click that follows a started drag is ignored.
	if (TDragStart == 0) {
		if (touchBuildDrag_) {
			canvas_.KeyClick((int)1048576);
		} else {
			GameForm.PointerX = (int)((offx - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7);
			GameForm.PointerY = (int)((offy - 60) * 7);
		}
	}
	break;
case TouchEvent.TYPE_UP:
	Log.Info("TYPE_UP " + offx + "," + offy + "    " + touchCameraPoint_.Size() + "  dx=" + dx + "," + dy, null);
	touchBuildDrag_ = (bool)false;
	TDragStart = (int)0;
	break;
case TouchEvent.TYPE_PINCH:
	Log.Info("TYPE_PINCH " + offx + "," + offy, null);
	break;
}
}

public  override int GetHashCode(){

return base.GetHashCode();
}

}
}
