/*
 * Runs SubForm's per-frame menu drawing and input handling, branching on type_. Types 1 and 2 are
 * left/right button pickers. TYPE_SAVE_MENU is a three-row menu that pushes a confirmation dialog
 * for rows 1 and 2 and reads its result on a later frame. Type 9 drives the main game loop through
 * the Update* helpers and MainProcess. Type 8 closes itself after a countdown. State is shared
 * through static GameForm fields such as StatusY, MenuSubTime, ModeForm and the animation
 * counters.
 */
namespace form
{
  using kairo.common.cfg;
  using kairo.unity.ui;
  using main;
  using kairo.unity.surface;

  public partial class SubForm : MyFormBase
  {
    public void DrawMenu(Graphics g, string[] T_Menu, int tx, int ty, int TStatusY)
    {
      // The origin is zeroed so all coordinates below are absolute, then restored at the end.
      int originX = g.GetOriginX();
      int originY = g.GetOriginY();
      g.SetOrigin(0, 0);
      bool linearFilterEnable = this.canvas_.IsLinearFilterEnable();
      // Linear filtering is off for the panel and text and is restored before the cursor arrow is
      // drawn, so the arrow uses the caller's setting.
      this.canvas_.SetLinearFilterEnable(false);
      // MenuSubTime grows by one per call up to 3, so the clip widths 79*1/3=26, 52, then 79 open
      // the panel over three frames.
      GameForm.MenuSubTime++;
      if (GameForm.MenuSubTime > 3)
      {
        GameForm.MenuSubTime = 3;
      }
      g.SetClip(tx+1, ty + 20 - 18 - 1, 79 * GameForm.MenuSubTime / 3, 1f);
      g.DrawScaledImage(GameForm.imgInterface0, tx+1, ty + 20 - 18 - 1, 79f, 1f, 102, 65, 73, 1);
      for (int i = 0; i < T_Menu.Length; i++)
      {
        // Each row is 26 pixels tall at ty+2+i*26, and its touch region carries TOUCH_DIRECT | i
        // so a touch reports the row index.
        g.SetClip(tx + 1, ty + 20 - 18 + i * 26, 79 * GameForm.MenuSubTime / 3, 26 * GameForm.MenuSubTime / 3);
        g.DrawScaledImage(GameForm.imgInterface0,tx + 1, ty + 20 - 18 + i * 26, 79f, 26f, 102, 66, 73, 21);
			GameView.AddTouch(g,9,tx+1, ty+20-18+i*26, 79, 26,(GameView.TOUCH_DIRECT | i));
      }
      // The bottom border sits just below the last row, at ty+2+26*Length; an empty array puts it
      // at ty+2.
      g.SetClip(tx+1, ty + 20 - 18 + 26 * (T_Menu.Length - 1) + 26, 79 * GameForm.MenuSubTime / 3, 1f);
      g.DrawScaledImage(GameForm.imgInterface0,tx+1, ty + 20 - 18 + 26 * (T_Menu.Length - 1) + 26, 79f, 1f, 102, 108, 73, 1);
      g.ClearClip();
      // The highlight is drawn unclipped, so it shows at full size while the panel is still
      // opening.
      g.DrawScaledImage(GameForm.imgInterface0,tx+1, ty + 20 - 18 + TStatusY * 26, 79f, 26f, 102, 87, 73, 21);
      g.SetColor(23, 40, 91);
      for (int j = 0; j < T_Menu.Length; j++)
      {
        if (TStatusY == j)
        {
          g.SetColor(242, 241, 239);
        }
        else
        {
          g.SetColor(60, 40, 10);
        }
        // The text baseline works out to ty+10+26*j.
        g.DrawString(LF("11,-2"), T_Menu[j], tx + 10, ty + 20 - 19 + 26 * j + 12 + 4 - 7);
      }
      this.canvas_.SetLinearFilterEnable(linearFilterEnable);
      // KeyAnimeT/7%2 shifts the arrow one pixel every 7 ticks, making it bob sideways.
      g.DrawImage(GameForm.imgMain, tx - 51 + 120 + GameForm.KeyAnimeT / 7 % 2, ty + 20 - 19 + TStatusY * 26 + 7, 66, 0, 16, 10);
      g.SetOrigin(originX, originY);
    }

    #region 初期化
    public override bool Finish()
    {
      return (true);
    }
    #endregion

    // 再アクティブ化
    public override bool Resume()
    {
      return (true);
    }

    // 更新処理
    public override bool Update()
    {
      this.untilActiveHide_ = false;
      // With wait_=2, the first frame redraws and returns, and the second frame reaches 0 and
      // falls through to input handling.
      if (this.wait_ > 0)
      {
        formMan_.DrawAllForms();
        this.wait_--;
        if (this.wait_ > 0)
        {
          return (true);
        }
      }
      // The counter wraps to 0 when it reaches int.MaxValue instead of overflowing.
      loopCounter_ = (loopCounter_ + 1) % int.MaxValue;

      this.apdat_.resCom_.seb[1].Frame();
      this.apdat_.resCom_.seb[2].Frame();
      if (type_ == 1 || type_ == 2)
      {
        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
        {
          select_ = (select_ + 1) % selectButtons_.Length;
        }
        else if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
        {
          // Adding Length keeps the value non-negative, so with 2 buttons, 0 goes to 1.
          select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
        }
        else if (canvas_.CheckKeyPulse(Canvas.KEY_BUTTON1))
        {
          result_ = select_;
            if (type_ == 2 && result_ == 0) {
              Canvas.OpenBrowser(GameDefines.URL_SITE);
            }

          return (Pop());
        }
        else if (apdat_.IsPushSoftLabel(3))
        {
          // Closing through soft label 3 leaves result_ unchanged.
          return (Pop());
        }
      }
      else if (type_ == TYPE_SAVE_MENU)
      {
        formMan_.DrawAllForms();
        if (this.dialog_ != null)
        {
          // A dialog pushed below returns here. A result of 0 closes this form with result_ still
          // 1 or 2; otherwise the dialog is dropped and the menu stays open.
          if (dialog_.result_ == 0)
          {
            return (Pop());
          }
          dialog_ = null;
        }
        if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
        {
          // StatusY wraps within 0..2 in both directions.
          GameForm.StatusY--;
          if (GameForm.StatusY < 0)
          {
            GameForm.StatusY = 2;
          }
        }
        if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
        {
          GameForm.StatusY++;
          if (GameForm.StatusY > 2)
          {
            GameForm.StatusY = 0;
          }
        }
        if (canvas_.CheckKeyPulse(Canvas.KEY_BUTTON2))
        {
          result_ = -1;
          return (Pop());
        }
        else if (canvas_.CheckKeyPulse(Canvas.KEY_BUTTON1))
        {
          if (GameForm.StatusY == 0)
          {
            result_ = 0;
            return (Pop());
          }
          else if (GameForm.StatusY == 1)
          {
            result_ = 1;
            // result_ is set before the push so it is already in place if the dialog result closes
            // this form.
            dialog_ = MakeDialog("今のセーブデータに\n上書きされます", SubForm.BUTTONSTR_HAI_IIE, 1);
            return (Push(dialog_));
          }
          else if (GameForm.StatusY == 2)
          {
            result_ = 2;
            dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", SubForm.BUTTONSTR_HAI_IIE, 1);
            return (Push(dialog_));
          }
        }
      }
      else if (this.type_ == 9)
      {

        apdat_.PlayBgm(GameForm.SoundBGM);
        int enterCnt = 0;
        if (canvas_.CheckKeyState(Canvas.KEY_UP))
        {
          enterCnt++;
        }
        if (canvas_.CheckKeyState(Canvas.KEY_DOWN))
        {
          enterCnt++;
        }
        if (canvas_.CheckKeyState(Canvas.KEY_LEFT))
        {
          enterCnt++;
        }
        if (canvas_.CheckKeyState(Canvas.KEY_RIGHT))
        {
          enterCnt++;
        }
        // Two or more directions held at once flush the key buffer, except on the minimap (16).
        if (enterCnt > 1 && GameForm.ModeForm != 16)
        {
          // This runs before the update helpers, so they see the emptied buffer.
          canvas_.ClearKeyBuffer();
        }
        UpdateSideMenu();
        UpdatePicker();
        UpdateResearch();
        UpdateSubmenus();
        UpdateWindows();
        GameForm.SoftKeyChange();
        SetSoftLabel(GameForm.SoftLabelTemp1, GameForm.SoftLabelTemp2, null, null);

        canvas_.UpdateSoftLabel();
        int cnt = 1;
        // In debug builds, holding key state 16 runs 20 steps per frame, or 400 if key state 32 is
        // also held.
        if (Config.DEBUG && canvas_.CheckKeyState(16))
        {
          GameForm.ModeFormZenkai = -1;
          cnt = 20;
          if (canvas_.CheckKeyState(32))
          {
            cnt = 400;
          }
        }
        for (int j = 0; j < cnt; j++)
        {
          MainProcess();
        }
        // Every form is redrawn only on frames where ModeForm has changed.
        if (ZenkaiForm != GameForm.ModeForm)
        {
          formMan_.DrawAllForms();
          ZenkaiForm = GameForm.ModeForm;
        }
        if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 0)
        {
          GameForm.SoftLabelTemp1 = " ";
          GameForm.SoftLabelTemp2 = " ";
          // Pop's return value is ignored here, and Update still returns true.
          Pop();
        }
      }
      else if (type_ == 8)
      {
        // With value1_=3, the form pops on the third frame.
        value1_--;
        if (value1_ <= 0)
        {
          return (Pop());
        }
      }
      return (true);


    }

    public void MainProcess()
    {

      GameForm.KeyAnimeT++;
      GameForm.KeyAnimeT %= 10000;
      // KeyAnimeMain advances only when ModeForm and ModeMenu are 0 and PointerMode is not 1, 2 or
      // 3. KeyAnimeBird also advances in PointerMode 2.
      if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 0 && GameForm.PointerMode != 1 && GameForm.PointerMode != 2 && GameForm.PointerMode != 3)
      {
        GameForm.KeyAnimeMain++;
        GameForm.KeyAnimeMain %= 10000;
      }
      if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 0 && GameForm.PointerMode != 1 && GameForm.PointerMode != 3)
      {
        GameForm.KeyAnimeBird++;
        GameForm.KeyAnimeBird %= 10000;
      }
      GameForm.FormTime++;
    }

  }

}
