/*
 * Advances every resident slot by one simulation tick, working on parallel arrays shared across
 * GameForm and indexed by resident, building (Bill), meet-up slot (Meet) and group (Gyoretu). An
 * idle resident may organise a two-person meet-up at a free KentikuMode 10 building. Otherwise it
 * picks a destination by search mode, prices the visit against its savings, or changes its home's
 * building kind. A reachable goal starts a trip in mode 1, which walks the HumanPX/HumanPY
 * waypoints, queues at the door and settles into mode 2, 4 or 0 on arrival. Finally the screen
 * position is smoothed and group followers replay their leader's trail.
 */
namespace form {
public partial class GameForm {
    /// <summary>
    /// Runs once per tick over slots 0 to HumanMax-1 in index order, and later slots see what
    /// earlier ones wrote this tick: a resident recruited into a meet-up, or a leader's push onto
    /// the group trail, is already visible to higher indices. Only the savings clamp at the end of
    /// the loop body also runs for disabled slots.
    /// </summary>
    public void RunHumanMove() {
        // 住人の移動 --------------------------
        DebugCode = 700;
        for (int a = 0; a < HumanMax; a++) {
            DebugCode = 710;
            if (HumanEnabled[a] > 0) {
                DebugCode = 719;
                DebugSubCode = a;
                // 施設から出たばかりでまだ歩行してない人 ---------------------

                if (HumanStop[a] > 0) {
                    HumanStop[a]--;
                } else if (HumanStop[a] < 0) {
                    Print("施設から出る人のカウントがおかしい!!");
                }

                // HumanMeetWait is the cool-down before this resident may try to host another
                // meet-up: hosting needs it at zero, and a failed attempt sets it to 150 or 200
                // ticks.
                if (HumanMeetWait[a] > 0) {
                    HumanMeetWait[a]--;
                }

                // A running HumanHeartTime counts up by one per tick and wraps to zero once it
                // passes 50; zero means idle and is not advanced here. Started at 1, it reaches 51
                // after 50 ticks and is then cleared.
                if (HumanHeartTime[a] > 0) {
                    HumanHeartTime[a] += 1;
                    if (HumanHeartTime[a] > 50) {
                        HumanHeartTime[a] = 0;
                    }
                }

                // SetChangeCar runs on every tick for every enabled resident, before the mode
                // checks and whatever the current stop or mode.
                SetChangeCar(a);

                // A resident busy with a building (any mode except 0 and 6) falls back to idle
                // mode 0 as soon as that building is disabled, has BillKouzi set or has a non-zero
                // BillKaziMode, so the decision step can pick a new target. Mode 6 is exempt here
                // and ends through its own 20-tick condition below.
                if (HumanMode[a] != 0 && HumanMode[a] != 6 && HumanBill[a] >= 0) {
                    if (BillEnabled[(int)HumanBill[a]] == 0 || BillKouzi[(int)HumanBill[a]] != 0 || BillKaziMode[(int)HumanBill[a]] != 0) {
                        HumanMode[a] = 0;
                    }
                }

                // EventCall[10] is raised the first time a resident with job index 1 is found
                // living in a building whose KentikuMode is 1; nothing here clears it again.
                if (HumanHome[a] >= 0) {
                    if (KentikuMode[(int)BillKentiku[(int)HumanHome[a]]] == 1) {
                        if (HumanJobIndex[a] == 1 && EventCall[10] == 0) {
                            EventCall[10] = 1;
                        }
                    }
                }

                DebugCode = 888;

                // Deciding, moving and screen positioning all run only with both HumanStop and
                // HumanChangeTime at zero; while either is set the resident keeps its last screen
                // position. Group following further down runs regardless.
                if (HumanStop[a] == 0 && (HumanChangeTime[a] == 0)) {
                    // ●次の行き先を設定する ------------------------------------------
                    int chk_move = 0;
                    // mtm holds the target building index for this tick, -1 for none; later stages
                    // may overwrite or drop it, and only a value still non-negative at the end
                    // becomes the route goal.
                    int mtm = -1;
                    DebugCode = 722;
                    // homegen is the building index stored in MapData for the map cell under the
                    // resident when MapIndex marks that cell as 3, else -2. Positions are divided
                    // by 600 to get cells, so a resident at (1350, 2400) is in cell (2, 4).
                    // Comparing homegen with HumanHome tells whether the resident is at home.
                    int homegen = -2;
                    if (MapIndex[(int)HumanX[a] / 600][(int)HumanY[a] / 600] == 3) {
                        homegen = (int)MapData[(int)HumanX[a] / 600][(int)HumanY[a] / 600];
                    }
                    // New decisions are made only for a resident who has a home, is not a follower
                    // in a group (either no group or the group's first member), is idle or has
                    // spent more than 20 ticks in mode 6, and is not standing in a home that has
                    // BillKouzi set.
                    if (HumanHome[a] >= 0) {
                        if (HumanGyoretu[a] == -1 || (HumanGyoretu[a] >= 0 && GyoretuHuman[(int)HumanGyoretu[a]][0] == a)) {
                            if (HumanMode[a] == 0 || (HumanMode[a] == 6 && HumanTime[a] > 20)) {
                                if (homegen != HumanHome[a] || (HumanHome[a] >= 0 && homegen == HumanHome[a] && BillKouzi[(int)HumanHome[a]] == 0)) {
                                    DebugCode = 723;
                                    // ●交流を探す ------------------------------------------
                                    int gtx = -1;
                                    int gty = -1;
                                    // This tidou_mode becomes 1 only when the resident has just
                                    // organised a meet-up, and it then suppresses the ordinary
                                    // destination search.
                                    int tidou_mode = 0;
                                    int is_goout = 0;
                                    // Only a resident with no meet-up pending can roll for an
                                    // outing. Rndm(n) is used throughout as an index into n
                                    // entries, so it is read as returning 0 to n-1; here only a 0
                                    // out of 60 starts an outing.
                                    if (HumanGoMeet[a] == -1) {
                                        // 交流が存在しない(外出時以外は必ずここが通るはず)
                                        if (Rndm(60) == 0) {
                                            is_goout = 1;
                                        }
                                    }

                                    DebugCode = 724;

                                    // 行列の先頭ならOFFにする
                                    if (HumanGyoretu[a] >= 0 && GyoretuHuman[(int)HumanGyoretu[a]][0] == a) {
                                        if (is_goout == 1) {
                                            is_goout = 0;
                                        }
                                    }

                                    // Hosting also needs an expired cool-down and no pending
                                    // HumanNextBill.
                                    if (is_goout == 1 && HumanMeetWait[a] == 0 && HumanHome[a] >= 0 && HumanNextBill[a] == -1) {
                                        DebugCode = 725;

                                        // 交流地点を探す
                                        mtm = -1;
                                        // Candidate meeting places are buildings that are enabled,
                                        // have no BillKouzi, are not already reserved by another
                                        // meet-up (BillMeet 0) and are of KentikuMode 10. The list
                                        // is sized by BillEnabled.Length so it can hold every
                                        // building.
                                        int mtoMax = 0;
                                        int[ ] mtoList = new int[BillEnabled.Length];
                                        for (int t = 0; t < BillMax; t++) {
                                            if (BillEnabled[t] > 0) {
                                                if (BillKouzi[t] == 0) {
                                                    if (BillMeet[t] == 0) {
                                                        if (KentikuMode[(int)BillKentiku[t]] == 10) {
                                                            mtoList[mtoMax] = t;
                                                            mtoMax++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // nowx and nowy stay -1, so a successful meet-up leaves
                                        // gtx and gty unset: the host heads for the meeting point
                                        // only while mtm still holds it further down. For the
                                        // host, mtm is overwritten by later code only if the
                                        // following branches set it.
                                        int nowx = -1;
                                        int nowy = -1;
                                        // With no candidate, mtm stays -1 and the attempt ends
                                        // with a 150-tick cool-down.
                                        if (mtoMax > 0) {
                                            mtm = mtoList[Rndm(mtoMax)];
                                        }

                                        // 交流地点が決まったら行き先を決める
                                        MeetIndex = -1;
                                        for (int i = 0; i < MeetEnabled.Length; i++) {
                                            if (MeetEnabled[i] == 0) {
                                                MeetIndex = i;
                                                break;
                                            }
                                        }
                                        DebugCode = 726;
                                        // A missing slot or place ends the attempt with a 150-tick
                                        // cool-down, as does a host leg out of range; a recruit
                                        // that cannot be found or reached costs 200 instead.
                                        if (MeetIndex >= 0 && mtm >= 0) {
                                            // Two legs must both be reachable for the host: from
                                            // the meeting place back to its home (know) and from
                                            // its current cell to the meeting place
                                            // (know_now_host). Negative results are treated as no
                                            // route.
                                            int know = SerchRoad(a, BillPointX[(int)mtm], BillPointY[(int)mtm], BillPointX[(int)HumanHome[a]], BillPointY[(int)HumanHome[a]], 0, 0, 0);
                                            int know_now_host = SerchRoad(a, (int)HumanX[a] / 600, (int)HumanY[a] / 600, BillPointX[(int)mtm], BillPointY[(int)mtm], 0, 0, 0);
                                            // 道系作れなかったら
                                            if (know < 0) {
                                                // If the default search fails and HumanRoadMode
                                                // reports 1, each leg is retried with the last
                                                // flag set to 1.
                                                if (HumanRoadMode(a) == 1) {
                                                    know = SerchRoad(a, BillPointX[(int)mtm], BillPointY[(int)mtm], BillPointX[(int)HumanHome[a]], BillPointY[(int)HumanHome[a]], 0, 0, 1);
                                                }
                                            }
                                            if (know_now_host < 0) {
                                                if (HumanRoadMode(a) == 1) {
                                                    know_now_host = SerchRoad(a, (int)HumanX[a] / 600, (int)HumanY[a] / 600, BillPointX[(int)mtm], BillPointY[(int)mtm], 0, 0, 1);
                                                }
                                            }
                                            // The empty branches keep a length that is within any
                                            // of the four SubHumanWalk limits; only a length above
                                            // all four becomes -1. With limits 10, 20, 30 and 40,
                                            // a length of 35 is kept and 45 is rejected.
                                            if (know >= 0) {
                                                if (know <= SubHumanWalk(a, 0)) {
                                                } else if (know <= SubHumanWalk(a, 1)) {
                                                } else if (know <= SubHumanWalk(a, 2)) {
                                                } else if (know <= SubHumanWalk(a, 3)) {
                                                } else {
                                                    know = -1;
                                                }
                                            }
                                            // The leg from the host's current cell gets the same
                                            // four-limit check.
                                            if (know_now_host >= 0) {
                                                if (know_now_host <= SubHumanWalk(a, 0)) {
                                                } else if (know_now_host <= SubHumanWalk(a, 1)) {
                                                } else if (know_now_host <= SubHumanWalk(a, 2)) {
                                                } else if (know_now_host <= SubHumanWalk(a, 3)) {
                                                } else {
                                                    know_now_host = -1;
                                                }
                                            }
                                            // mnum is the meet-up size including the host, so the
                                            // recruiting loop below runs mnum-1 times, once for a
                                            // size of 2.
                                            int mnum = 2;
                                            if (know_now_host >= 0 && know >= 0) {
                                                // The slot's arrival list and member list are
                                                // cleared before use, since a slot freed earlier may
                                                // still hold old resident indices.
                                                MeetHumanNow[MeetIndex] = 0;
                                                for (int i = 0; i < MeetHumanNowList[MeetIndex].Length; i++) {
                                                    MeetHumanNowList[MeetIndex][i] = 0;
                                                }
                                                MeetHumanMax[MeetIndex] = 0;
                                                for (int i = 0; i < MeetHumanMaxList[MeetIndex].Length; i++) {
                                                    MeetHumanMaxList[MeetIndex][i] = 0;
                                                }
                                                // The host is stored at position 0, which later
                                                // gives it HumanMeetHost 1; recruits follow at
                                                // positions 1 and up.
                                                MeetHumanMaxList[(int)MeetIndex][(int)MeetHumanMax[(int)MeetIndex]] = (short)a;
                                                MeetHumanMax[MeetIndex]++;
                                                // go_working_meet is a working copy of HumanGoMeet
                                                // for enabled residents, with disabled entries left
                                                // at 0. Recruits are marked in the copy so nobody is
                                                // picked twice, while the real HumanGoMeet is
                                                // written only if the whole meet-up forms.
                                                sbyte[  ] go_working_meet = new sbyte[HumanEnabled.Length];
                                                for (int i = 0; i < HumanMax; i++) {
                                                    if (HumanEnabled[i] > 0) {
                                                        go_working_meet[i] = (sbyte)HumanGoMeet[i];
                                                    }
                                                }
                                                for (int c = 0; c < mnum - 1; c++) {
                                                    // リストから参加できる人を集める
                                                    MeetListMax = 0;
                                                    for (int i = 0; i < HumanMax; i++) {
                                                        if (HumanEnabled[i] > 0) {
                                                            if (HumanGoMeet[i] == -1) {
                                                                // A recruit must have no meet-up and be idle with no
                                                                // pending target, or have spent over 20 ticks in
                                                                // mode 6, or be in mode 2 inside its own home; it
                                                                // also needs a home, must not be a group follower
                                                                // and must not be the host.
                                                                if ((HumanMode[i] == 0 && HumanNextBill[i] == -1) || (HumanMode[i] == 6 && HumanTime[i] > 20) || (HumanMode[i] == 2 && HumanHome[i] == HumanBill[i])) {
                                                                    if (HumanHome[i] >= 0) {
                                                                        if (HumanGyoretu[i] == -1 || (HumanGyoretu[i] >= 0 && GyoretuHuman[(int)HumanGyoretu[i]][0] == i)) {
                                                                            int in_meet_cat = 0;
                                                                            if (i != a) {
                                                                                if (go_working_meet[i] == -1) {
                                                                                    in_meet_cat = 10;
                                                                                    for (int s = 0; s < in_meet_cat; s++) {
                                                                                        MeetList[MeetListMax] = (short)i;
                                                                                        MeetListMax++;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (MeetListMax > 0) {
                                                        int mei = MeetList[Rndm(MeetListMax)];
                                                        // The recruit's two legs are checked like the
                                                        // host's, from the meeting place to the recruit's
                                                        // home and from the recruit's current cell to the
                                                        // meeting place, with a retry for HumanRoadMode 1
                                                        // and the length limits taken from the recruit.
                                                        int know1 = SerchRoad(a, BillPointX[(int)mtm], BillPointY[(int)mtm], BillPointX[(int)HumanHome[mei]], BillPointY[(int)HumanHome[mei]], 0, 0, 0);
                                                        int know_now_member = SerchRoad(a, (int)HumanX[mei] / 600, (int)HumanY[mei] / 600, BillPointX[(int)mtm], BillPointY[(int)mtm], 0, 0, 0);
                                                        // 車で行けなかったときは徒歩にする
                                                        if (know1 < 0) {
                                                            if (HumanRoadMode(mei) == 1) {
                                                                know1 = SerchRoad(a, BillPointX[(int)mtm], BillPointY[(int)mtm], BillPointX[(int)HumanHome[mei]], BillPointY[(int)HumanHome[mei]], 0, 0, 1);
                                                            }
                                                        }
                                                        if (know_now_member < 0) {
                                                            if (HumanRoadMode(mei) == 1) {
                                                                know_now_member = SerchRoad(a, (int)HumanX[mei] / 600, (int)HumanY[mei] / 600, BillPointX[(int)mtm], BillPointY[(int)mtm], 0, 0, 1);
                                                            }
                                                        }
                                                        if (know1 >= 0) {
                                                            if (know1 <= SubHumanWalk(mei, 0)) {
                                                            } else if (know1 <= SubHumanWalk(mei, 1)) {
                                                            } else if (know1 <= SubHumanWalk(mei, 2)) {
                                                            } else if (know1 <= SubHumanWalk(mei, 3)) {
                                                            } else {
                                                                know1 = -1;
                                                            }
                                                        }
                                                        if (know_now_member >= 0) {
                                                            if (know_now_member <= SubHumanWalk(mei, 0)) {
                                                            } else if (know_now_member <= SubHumanWalk(mei, 1)) {
                                                            } else if (know_now_member <= SubHumanWalk(mei, 2)) {
                                                            } else if (know_now_member <= SubHumanWalk(mei, 3)) {
                                                            } else {
                                                                know_now_member = -1;
                                                            }
                                                        }
                                                        // A recruit with both legs in range is added to the
                                                        // member list; otherwise the loop stops, and the
                                                        // size check below rejects the meet-up.
                                                        if (know_now_member >= 0 && know1 >= 0) {
                                                            go_working_meet[mei] = (sbyte)MeetIndex;
                                                            MeetHumanMaxList[(int)MeetIndex][(int)MeetHumanMax[(int)MeetIndex]] = (short)mei;
                                                            MeetHumanMax[MeetIndex]++;
                                                        } else {
                                                            break;
                                                        }
                                                    }
                                                }
                                                // The meet-up forms only when the member count
                                                // reaches mnum. Each member then gets HumanGoMeet
                                                // set to the slot and HumanMeetHost set to its
                                                // position plus one (host 1, recruit 2), and
                                                // BillMeet reserves the place so no other meet-up
                                                // selects it. tidou_mode 1 skips the ordinary
                                                // search.
                                                if (MeetHumanMax[MeetIndex] == mnum) {
                                                    MeetEnabled[MeetIndex] = 1;
                                                    MeetMode[MeetIndex] = 0;
                                                    MeetTime[MeetIndex] = 0;
                                                    MeetFirstTime[MeetIndex] = 0;
                                                    for (int i = 0; i < MeetHumanMax[MeetIndex]; i++) {
                                                        HumanGoMeet[(int)MeetHumanMaxList[MeetIndex][i]] = (short)MeetIndex;
                                                        HumanMeetHost[(int)MeetHumanMaxList[MeetIndex][i]] = (sbyte)(i + 1);
                                                    }
                                                    MeetBill[MeetIndex] = mtm;
                                                    BillMeet[(int)mtm] = 1;
                                                    MeetNextKigae[(int)MeetIndex] = 0;
                                                    gtx = nowx;
                                                    gty = nowy;
                                                    tidou_mode = 1;
                                                } else {
                                                    // The slot stays free here because MeetEnabled was
                                                    // never set.
                                                    HumanMeetWait[a] = 200;
                                                    mtm = -1;
                                                }
                                            } else {
                                                mtm = -1;
                                                HumanMeetWait[a] = 150;
                                            }
                                        } else {
                                            mtm = -1;
                                            HumanMeetWait[a] = 150;
                                        }
                                    }

                                    DebugCode = 727;

                                    // mode_nisuru selects the search: 0 none, 1 KentikuMode 2
                                    // buildings or the home, 2 a list by job index of KentikuMode
                                    // 4, 6 or 7 buildings, 3 straight home. The checks below raise
                                    // or lower it in order, the last one winning.
                                    int mode_nisuru = 0;
                                    if (tidou_mode == 0 && HumanGoMeet[a] == -1) {
                                        DebugCode = 730;

                                        // 行き先を探す -------------------------------
                                        int next_mode_start_time = 55;
                                        next_mode_start_time -= (int)ZyuminParaNow_((int)HumanZyumin[a], 2) / 7;
                                        next_mode_start_time -= (int)ZyuminParaNow_((int)HumanZyumin[a], 3) / 7;
                                        if (next_mode_start_time < 35) {
                                            next_mode_start_time = 35;
                                        }
                                        // 再検索をするか、直接行きたいとこがある場合
                                        if (Rndm(next_mode_start_time) == 0 || HumanNextBill[a] >= 0) {
                                            // 施設を探す
                                            mode_nisuru = 1;
                                            // お金がなくて食べたいとき
                                            if (HumanChokin[a] < 10 + ZyuminParaNow_((int)HumanZyumin[a], 1) / 3) {
                                                if (Rndm(3) <= 1) {
                                                    mode_nisuru = 2;
                                                }
                                            }
                                        }
                                        // For a group's first member mode 2 is turned back into 1,
                                        // and on every tick reaching this point with savings of 10
                                        // or less, or with 6 or more days since the group's
                                        // RyokoDay, AddEvent(10, a, 0) is called again.
                                        if (HumanGyoretu[a] >= 0 && GyoretuHuman[(int)HumanGyoretu[a]][0] == a) {
                                            if (mode_nisuru == 2) {
                                                mode_nisuru = 1;
                                            }
                                            if ((HumanChokin[a] <= 10) || (TimeDay - RyokoDay[(int)GyoretuRyoko[(int)HumanGyoretu[a]]]) >= 6) {
                                                AddEvent(10, (int)a, 0);
                                            }
                                        }

                                        // 家に帰りたいかもしれない
                                        if (HumanHome[a] != homegen) {
                                            mode_nisuru = 3;
                                        }

                                        DebugCode = 731;
                                        if (mode_nisuru >= 1) {
                                            DebugCode = 732;
                                            // 候補となる施設を集める
                                            TListMax = 0;
                                            // The scan visits buildings that are enabled with
                                            // exactly 1, have no BillKouzi, are not the building
                                            // underfoot, and have KentikuNukemiti 0 and
                                            // BillKaziMode 0. TList is shared scratch space and is
                                            // refilled from index 0.
                                            for (int bnum = 0; bnum < BillEnabled.Length; bnum++) {
                                                if (BillEnabled[bnum] == 1 && BillKouzi[bnum] == 0 && (homegen != bnum) && KentikuNukemiti[(int)BillKentiku[bnum]] == 0) {
                                                    if (BillKaziMode[bnum] == 0) {

                                                    } else {
                                                        continue;
                                                    }
                                                    // 移動中だったら必ずここの処理
                                                    if (HumanNextBill[a] >= 0) {
                                                        TListMax = 0;
                                                        TList[TListMax++] = HumanNextBill[a];
                                                        HumanNextBill[a] = -1;
                                                        break;
                                                    }
                                                    // ますだとマスカウントして帰る
                                                    if (BillMast[bnum] > 0) {
                                                        BillMast[bnum]--;
                                                        if (KentikuMode[(int)BillKentiku[bnum]] == 2) {
                                                            TListMax = 0;
                                                            TList[TListMax] = bnum;
                                                            TListMax++;
                                                            break;
                                                        }
                                                    } else if (mode_nisuru == 1) {
                                                        if (KentikuMode[(int)BillKentiku[bnum]] == 2) {
                                                            TList[TListMax] = bnum;
                                                            TListMax++;
                                                        } else if (HumanHome[a] == bnum) {
                                                            TList[TListMax] = bnum;
                                                            TListMax++;
                                                        }
                                                    }
                                                    // 食べ物屋にいくとき
                                                    else if (mode_nisuru == 2) {
                                                        if (HumanJobIndex[a] == 0) {
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 6) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 6) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                        }
                                                        if (HumanJobIndex[a] == 1) {
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 7) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                        }
                                                        if (HumanJobIndex[a] == 2) {
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 7) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                        }
                                                        if (HumanJobIndex[a] == 3) {
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 6) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                        }
                                                        if (HumanJobIndex[a] == 4) {
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 4) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                            if (KentikuMode[(int)BillKentiku[bnum]] == 7) {
                                                                TList[TListMax] = bnum;
                                                                TListMax++;
                                                            }
                                                        }
                                                    }
                                                    // 家に帰るとき
                                                    else if (mode_nisuru == 3) {
                                                        TListMax = 0;
                                                        TList[TListMax] = (int)HumanHome[a];
                                                        TListMax++;
                                                        break;
                                                    }
                                                }
                                            }
                                            // An empty list leaves mtm at -1, and no trip starts
                                            // this tick.
                                            if (TListMax > 0) {
                                                mtm = TList[Rndm(TListMax)];
                                            }
                                            // 戻る
                                            if (HumanRoadCancel[a] >= 5) {
                                                BackToHome((int)a);
                                            }
                                        }
                                        // HumanGoTime counts consecutive trips that do not end at
                                        // home and is cleared by a trip home; from 3 on the target
                                        // is forced to the home, overriding any pick, and Print
                                        // logs it.
                                        if (HumanGoTime[a] >= 3) {
                                            mtm = (int)HumanHome[a];
                                            Print(a + " " + ZyuminName[(int)HumanZyumin[a]] + " 3回制限でおうちに返す");
                                        }
                                    }
                                    DebugCode = 734;
                                    // 交流があるとき -------------------------------
                                    if (HumanGoMeet[a] >= 0 && HumanMeetHost[a] >= 2) {
                                        if (HumanMode[a] == 0 || homegen >= 0) {
                                            mtm = MeetBill[(int)HumanGoMeet[a]];
                                        }
                                    }

                                    // HumanTanka is the price of the visit, cleared first and set
                                    // only when the target's kind has a positive KentikuHanbai
                                    // minimum. The base is a random value from that minimum up to
                                    // CallHanbai(0, mtm) inclusive: a minimum of 3 and CallHanbai
                                    // 8 give 3 + Rndm(6), so 3 to 8.
                                    HumanTanka[a] = 0;
                                    if (mtm >= 0 && (KentikuHanbai[(int)BillKentiku[(int)mtm]][0]) > 0) {
                                        int mno = (int)KentikuHanbai[(int)BillKentiku[(int)mtm]][0] + (int)Rndm(CallHanbai(0, (int)mtm) - (int)KentikuHanbai[(int)BillKentiku[(int)mtm]][0] + 1);
                                        if (HumanGyoretu[a] >= 0) {
                                            // A resident in a group pays the base times
                                            // RyokoZyuminMax of the group's Ryoko entry.
                                            HumanTanka[a] = mno * RyokoZyuminMax[(int)GyoretuRyoko[(int)HumanGyoretu[a]]];
                                        } else {
                                            // Job index 2 goes through three surcharge steps in
                                            // turn, each testing the value left by the one before.
                                            // A base of 5 becomes 7, then 9, then 13; a base of 8
                                            // becomes 11, 14 and 18.
                                            if (HumanJobIndex[a] == 2) {
                                                if (mno <= 7) {
                                                    mno += 2;
                                                } else {
                                                    mno += 3;
                                                }
                                            }
                                            if (HumanJobIndex[a] == 2) {
                                                if (mno <= 7) {
                                                    mno += 2;
                                                } else {
                                                    mno += 3;
                                                }
                                            }
                                            if (HumanJobIndex[a] == 2) {
                                                if (mno <= 7) {
                                                    mno += 3;
                                                } else {
                                                    mno += 4;
                                                }
                                            }
                                            HumanTanka[a] = mno;
                                        }

                                        // A price above savings is cut down to the savings when
                                        // they still cover the kind's minimum: price 12, savings 9
                                        // and minimum 3 give 9.
                                        if ((int)HumanTanka[a] > (int)HumanChokin[a] && (int)HumanChokin[a] >= (int)KentikuHanbai[(int)BillKentiku[(int)mtm]][0]) {
                                            HumanTanka[a] = HumanChokin[a];
                                        }
                                        // If the price is still above savings, the trip is
                                        // dropped. With 2 or less in savings there is also a 1 in
                                        // 4 chance of a bubble via CallFuki and of counting
                                        // EventCall[27], which stops at 800; AddEvent(12, 3, a)
                                        // fires when the count hits 15, 70, 200 or 600.
                                        if ((int)HumanTanka[a] > (int)HumanChokin[a]) {
                                            if ((int)HumanChokin[a] <= 2) {
                                                if (Rndm(4) == 0) {
                                                    CallFuki(0, 24, 0, 36, HumanObjec[(int)a]);
                                                    if (EventCall[27] < 800) {
                                                        EventCall[27] += 1;
                                                        if (EventCall[27] == 15 || EventCall[27] == 70 || EventCall[27] == 200 || EventCall[27] == 600) {
                                                            AddEvent(12, 3, (int)a);
                                                        }
                                                    }
                                                }
                                            }
                                            mtm = -1;
                                        }
                                    }

                                    // A resident whose HumanMeetHost is 0 and who stands in its
                                    // own home may change the home's building kind; each change
                                    // clears mtm, so no trip starts this tick.
                                    if (HumanMeetHost[a] == 0) {
                                        // 家にいるとき
                                        if (HumanHome[a] >= 0 && homegen == HumanHome[a]) {
                                            int kai = 0;
                                            int kainomiya = 0;
                                            int rp1, rp2;
                                            // Checks the four cells next to the home. kai needs a
                                            // road-type cell (MapIndex 1) with a value in
                                            // [40, 60). kainomiya needs one with
                                            // a value in [140, 160). Home must not be on the map
                                            // edge, or the -1/+1 indexing goes out of range.
                                            rp1 = BillPointX[(int)HumanHome[a]];
                                            rp2 = BillPointY[(int)HumanHome[a]];
                                            if (MapIndex[rp1][rp2 - 1] == 1 && MapData[rp1][rp2 - 1] >= 40 && MapData[rp1][rp2 - 1] < 60) {
                                                kai = 1;
                                            }
                                            if (MapIndex[rp1 + 1][rp2] == 1 && MapData[rp1 + 1][rp2] >= 40 && MapData[rp1 + 1][rp2] < 60) {
                                                kai = 1;
                                            }
                                            if (MapIndex[rp1][rp2 + 1] == 1 && MapData[rp1][rp2 + 1] >= 40 && MapData[rp1][rp2 + 1] < 60) {
                                                kai = 1;
                                            }
                                            if (MapIndex[rp1 - 1][rp2] == 1 && MapData[rp1 - 1][rp2] >= 40 && MapData[rp1 - 1][rp2] < 60) {
                                                kai = 1;
                                            }
                                            if (MapIndex[rp1][rp2 - 1] == 1 && MapData[rp1][rp2 - 1] >= 140 && MapData[rp1][rp2 - 1] < 160) {
                                                kainomiya = 1;
                                            }
                                            if (MapIndex[rp1 + 1][rp2] == 1 && MapData[rp1 + 1][rp2] >= 140 && MapData[rp1 + 1][rp2] < 160) {
                                                kainomiya = 1;
                                            }
                                            if (MapIndex[rp1][rp2 + 1] == 1 && MapData[rp1][rp2 + 1] >= 140 && MapData[rp1][rp2 + 1] < 160) {
                                                kainomiya = 1;
                                            }
                                            if (MapIndex[rp1 - 1][rp2] == 1 && MapData[rp1 - 1][rp2] >= 140 && MapData[rp1 - 1][rp2] < 160) {
                                                kainomiya = 1;
                                            }
                                            // jl_sum adds up the resident type's five
                                            // ZyuminJobLevel entries.
                                            int jl_sum = 0;
                                            for (int i = 0; i < 5; i++) {
                                                jl_sum += (int)ZyuminJobLevel[(int)HumanZyumin[a]][i];
                                            }
                                            // The ladder is an else-if chain, so at most one step
                                            // runs per tick, and each step needs the home's
                                            // current KentikuPoint: 38 to 24, 24 to 99, 99 to 100,
                                            // 100 to 75, 75 to 77, each target found through
                                            // KentikuPointIndex. Savings thresholds are 25, 35,
                                            // 50, 54 and 70, with job-level, jl_sum, kai and
                                            // kainomiya conditions added along the way. Savings of
                                            // 40 in a 24 home with level 3 at the current job take
                                            // the second step.
                                            if (HumanChokin[a] >= 25 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] == 38) {
                                                // 漁村から普通の家へ
                                                SimChange((int)HumanHome[a], KentikuPointIndex[24]);
                                                mtm = -1;
                                            } else if (HumanChokin[a] >= 35 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] == 24 && ZyuminJobLevel[(int)HumanZyumin[a]][HumanJobIndex[(int)a]] >= 3) {
                                                // 普通の家から豊かな家へ
                                                SimChange((int)HumanHome[a], KentikuPointIndex[99]);
                                                mtm = -1;
                                                if (NewsTalk[62] == 0) {
                                                    NewsTalk[62] = 1;
                                                    AddEvent(4, 62, (int)a);
                                                }
                                            } else if (HumanChokin[a] >= 50 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] == 99 && jl_sum >= 6 && ZyuminJobLevel[(int)HumanZyumin[a]][HumanJobIndex[(int)a]] >= 4) {
                                                // 豊かな家から豪邸へ
                                                SimChange((int)HumanHome[a], KentikuPointIndex[100]);
                                                mtm = -1;
                                            } else if (HumanChokin[a] >= 54 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] == 100 && kai >= 1 && jl_sum >= 13) {
                                                // 豪邸からマンションへ
                                                SimChange((int)HumanHome[a], KentikuPointIndex[75]);
                                                mtm = -1;
                                            } else if (HumanChokin[a] >= 70 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] == 75 && jl_sum >= 25 && kainomiya >= 1) {
                                                // マンションからスーパーマンションへ
                                                SimChange((int)HumanHome[a], KentikuPointIndex[77]);
                                                mtm = -1;
                                            }

                                            // These resident-type checks run after the ladder and
                                            // independently of it, so one tick may call SimChange
                                            // twice: ZyuminPoint 81 or 83 leads to point 90, 82 to
                                            // 76, 84 to 84 and 85 to 101. Each fires only while
                                            // the home's point differs from its target, and the
                                            // savings test passes for any non-negative amount.
                                            if (HumanChokin[a] >= 0 && ZyuminPoint[(int)HumanZyumin[a]] == 81 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] != 90) {
                                                SimChange((int)HumanHome[a], KentikuPointIndex[90]);
                                                mtm = -1;
                                            }

                                            if (HumanChokin[a] >= 0 && ZyuminPoint[(int)HumanZyumin[a]] == 82 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] != 76) {
                                                SimChange((int)HumanHome[a], KentikuPointIndex[76]);
                                                mtm = -1;
                                            }

                                            if (HumanChokin[a] >= 0 && ZyuminPoint[(int)HumanZyumin[a]] == 83 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] != 90) {
                                                SimChange((int)HumanHome[a], KentikuPointIndex[90]);
                                                mtm = -1;
                                            }

                                            if (HumanChokin[a] >= 0 && ZyuminPoint[(int)HumanZyumin[a]] == 84 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] != 84) {
                                                SimChange((int)HumanHome[a], KentikuPointIndex[84]);
                                                mtm = -1;
                                            }

                                            if (HumanChokin[a] >= 0 && ZyuminPoint[(int)HumanZyumin[a]] == 85 && KentikuPoint[(int)BillKentiku[(int)HumanHome[a]]] != 101) {
                                                SimChange((int)HumanHome[a], KentikuPointIndex[101]);
                                                mtm = -1;
                                            }
                                        }
                                    }
                                    // BillPointX and BillPointY are map cells, the same unit as a
                                    // position divided by 600, which is what SerchRoad receives on
                                    // both ends.
                                    if (mtm >= 0) {
                                        gtx = BillPointX[(int)mtm];
                                        gty = BillPointY[(int)mtm];
                                    }

                                    // ●指定した建物へ ------------------------------------------
                                    DebugCode = 735;
                                    DebugCode = 73500;
                                    DebugCode = 736;
                                    if (gtx >= 0 && gty >= 0) {
                                        DebugCode = 737;
                                        // HumanLastPX and HumanLastPY at (0, 0) mean no stored
                                        // start, so the route begins at the current position;
                                        // otherwise it starts from the final waypoint recorded on
                                        // entering the last building. A start stored as exactly
                                        // (0, 0) cannot be told apart from none.
                                        if ((int)HumanLastPX[a] == 0 && (int)HumanLastPY[a] == 0) {
                                            HumanLastPX[a] = HumanX[a];
                                            HumanLastPY[a] = HumanY[a];
                                        }
                                        DebugCode = 744;

                                        // This search passes 1 as the fifth argument, where the
                                        // meet-up checks pass 0.
                                        int know = SerchRoad(a, (int)HumanLastPX[a] / 600, (int)HumanLastPY[a] / 600, gtx, gty, 1, 0, 0);
                                        // An over-limit route is kept only when the target is the
                                        // home or a KentikuMode 10 building; otherwise know
                                        // becomes -2, and the trip fails like an unreachable one.
                                        if (know >= 0) {
                                            if (know <= SubHumanWalk(a, 0)) {
                                            } else if (know <= SubHumanWalk(a, 1)) {
                                            } else if (know <= SubHumanWalk(a, 2)) {
                                            } else if (know <= SubHumanWalk(a, 3)) {
                                            } else {
                                                if (mtm >= 0) {
                                                    if ((int)HumanHome[a] == mtm || KentikuMode[(int)BillKentiku[mtm]] == 10) {
                                                    } else {
                                                        know = -2;
                                                    }
                                                } else {
                                                    know = -2;
                                                }
                                            }
                                        }

                                        DebugCode = 745;

                                        // Starting a trip while standing in a home with a non-zero
                                        // BillKaziMode shows one of two bubbles with equal odds.
                                        if (know >= 0) {
                                            DebugCode = 740;
                                            if (homegen >= 0) {
                                                if ((int)HumanHome[a] == homegen) {
                                                    if (BillKaziMode[(int)homegen] > 0) {
                                                        if (Rndm(2) == 0) {
                                                            CallFuki(0, 5, 0, 50, (int)HumanObjec[a]);
                                                        } else {
                                                            CallFuki(0, 6, 0, 50, (int)HumanObjec[a]);
                                                        }
                                                    }
                                                }
                                            }
                                            // Starting a trip resets the failure count, back timer
                                            // and step count, stores the route length in
                                            // HumanGoalLong and shows the resident's object at
                                            // height 0.
                                            CallHumanNarabuUp((int)a);
                                            HumanRoadCancel[a] = 0;
                                            HumanBackTime[a] = 0;
                                            HumanWalkLong[a] = 0;
                                            HumanGoalLong[a] = (short)know;
                                            ObjecVisible[(int)HumanObjec[a]] = 1;
                                            ObjecTakasa[(int)HumanObjec[a]] = 0;
                                            HumanNarabuNon[a] = 0;
                                            // 車で移動
                                            if ((int)HumanPMax[a] >= 3) {
                                                if ((int)HumanGoalLong[a] >= 6) {
                                                    if (HumanHaveCar[a][1] == 1 || HumanHaveCar[a][2] == 1) {
                                                        if (know >= SubHumanWalk(a, 0) || Rndm(3) <= 0) {
                                                            if ((int)HumanCarIndex[a] == 0) {
                                                                HumanCarYoyaku[a] = 1;
                                                                if (HumanHaveCar[(int)a][2] == 1) {
                                                                    HumanCarYoyaku[a] = 5;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (HumanHaveCar[a][3] == 1) {
                                                        if (know >= SubHumanWalk(a, 1) || Rndm(4) <= 0) {
                                                            if ((int)HumanCarIndex[a] == 0) {
                                                                HumanCarYoyaku[a] = 6;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // 電車で移動
                                            if (mtm >= 0) {
                                                if (KentikuPoint[(int)BillKentiku[(int)mtm]] == 50) {
                                                    HumanCarIndex[a] = 4;
                                                    HumanCarYoyaku[a] = 0;
                                                }
                                                // バスで移動
                                                if (KentikuMode[(int)BillKentiku[(int)mtm]] == 4) {
                                                    HumanCarIndex[a] = 3;
                                                    HumanCarYoyaku[a] = 0;
                                                }
                                            }
                                            if (mtm == HumanHome[a]) {
                                                HumanGoTime[a] = 0;
                                            } else {
                                                HumanGoTime[a]++;
                                            }
                                            // Mode 1 starts the trip. LastP is cleared so the
                                            // entry point can be recorded fresh, the action and
                                            // bill fields are reset, and HumanBill holds the
                                            // building whose queue the resident joins on arrival.
                                            HumanMode[a] = 1;
                                            HumanLastPX[a] = 0;
                                            HumanLastPY[a] = 0;
                                            HumanActionMode[a] = 0;
                                            HumanActionTime[a] = 0;
                                            HumanBillMax[a] = 0;
                                            HumanBillMode[a] = 0;
                                            HumanBillData[a] = 0;

                                            HumanBill[a] = (short)mtm;

                                            HumanNarabuLock[a] = 0;
                                            HumanNarabuIndex[a] = 0;
                                        } else {
                                            // A failed search raises HumanRoadCancel and pauses
                                            // the resident for 50 ticks before it tries again.
                                            HumanRoadCancel[a] += 1;
                                            HumanStop[a] = 50;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    DebugCode = 2;

                    // 移動先に移動
                    if (HumanMode[a] == 1) {
                        DebugCode = 20;
                        int tidou_mode = 1;
                        int max_dist = HumanWidthDistan;
                        if (HumanCarIndex[a] == 5) {
                            max_dist = HumanCarDistan;
                        }
                        if (HumanCarIndex[a] == 6) {
                            max_dist = HumanCarDistan;
                        }
                        if (Distan(HumanX[a], HumanY[a], HumanPX[a][(int)HumanPNow[(int)a]], HumanPY[a][(int)HumanPNow[a]]) <= max_dist) {
                            HumanX[a] = (short)HumanPX[a][(int)HumanPNow[a]];
                            HumanY[a] = (short)HumanPY[a][(int)HumanPNow[(int)a]];
                            HumanTempAnime[a] = 0;
                            int tidou_break = 0;
                            // 降りればバス代チャラ
                            if (HumanPNow[a] == 0) {
                                if (HumanCarYoyaku[a] > 0) {
                                    HumanChangeTime[a] = 1;
                                }
                            }
                            if (tidou_break == 0) {
                                // Waypoint HumanPMax-2 is the door. A resident in any vehicle
                                // other than 2, 3 and 4, on a cell whose MapIndex is not 2, leaves
                                // it here the same way. A resident with a target building and
                                // HumanNarabuNon 0 then takes a queue number once (lock 0 to 1)
                                // and is held at the door; any other resident gets lock 2 and
                                // number 0.
                                if (HumanPNow[a] == HumanPMax[a] - 2) {
                                    if ((int)HumanCarIndex[a] > 0) {
                                        if (MapIndex[(int)HumanX[a] / 600][(int)HumanY[a] / 600] != 2) {
                                            if ((int)HumanCarIndex[a] != 2) {
                                                if ((int)HumanCarIndex[a] != 3) {
                                                    if ((int)HumanCarIndex[a] != 4) {
                                                        HumanCarYoyaku[a] = 0;
                                                        HumanChangeTime[a] = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (HumanBill[a] >= 0 && HumanNarabuNon[a] == 0) {
                                        if (HumanNarabuLock[a] == 0) {
                                            // In this method BillWaitMax is only ever incremented,
                                            // each queuing resident taking its current value as
                                            // its number.
                                            HumanNarabuIndex[a] = (short)BillWaitMax[(int)HumanBill[a]];
                                            BillWaitMax[(int)HumanBill[a]]++;
                                            HumanBillWaitCount[a] = 1;
                                        }
                                        HumanPNow[a] = (sbyte)(HumanPMax[a] - 2);
                                        HumanNarabuLock[a] = 1;
                                    } else {
                                        HumanNarabuIndex[a] = 0;
                                        HumanPNow[a] = (sbyte)(HumanPMax[a] - 2);
                                        HumanNarabuLock[a] = 2;
                                    }
                                }
                            }
                            // HumanPNow only advances under lock 0 or 2 and stops at HumanPMax,
                            // one past the last waypoint, which is the arrival mark tested below.
                            if (tidou_break == 0) {
                                if (HumanNarabuLock[a] == 0 || HumanNarabuLock[a] == 2) {
                                    if (HumanPNow[a] < HumanPMax[a]) {
                                        HumanPNow[a] = (sbyte)(HumanPNow[a] + 1);
                                    }
                                }
                            }
                        } else {
                            tidou_mode = 1;
                        }
                        DebugCode = 22;
                        if (HumanBill[a] >= 0) {
                            // 横を移動中
                            if (HumanNarabuLock[a] == 1) {
                                // 施設へ入る
                                int skn = 1;
                                if ((int)HumanBill[(int)a] >= 0) {
                                    skn = (int)BillInMax[(int)HumanBill[(int)a]];
                                }
                                if ((int)HumanNarabuIndex[a] < skn || (int)BillInMax[(int)HumanBill[a]] == 0) {
                                    HumanNarabuLock[a] = 2;
                                    HumanPNow[a] = (sbyte)(HumanPMax[a] - 1);
                                } else {
                                    // Otherwise the place in line comes from the two offset
                                    // tables, indexed by queue number minus capacity, rotated for
                                    // HumanNarabuDirec 1 to 4 and scaled by 20 from the final
                                    // waypoint; any other direction leaves both offsets at 0. With
                                    // capacity 2, number 3 and direction 3 the entries are 9 and
                                    // 21, so the spot is +180 in X and +420 in Y.
                                    sbyte[  ] it = {0, 9, 9, 0, -9, -9, 0, 9}
                                    ;
                                    sbyte[  ] it1 = {21, 21, 27, 27, 27, 33, 33, 33}
                                    ;
                                    sbyte itnn, itm;
                                    itnn = 0;
                                    itm = 0;
                                    if (HumanNarabuIndex[a] > it.Length) {
                                        itnn = it[it.Length - 1];
                                        itm = it1[it1.Length - 1];
                                    } else {
                                        itnn = it[HumanNarabuIndex[a] - skn];
                                        itm = it1[HumanNarabuIndex[a] - skn];
                                    }
                                    sbyte itx = 0, ity = 0;
                                    if (HumanNarabuDirec[a] == 1) {
                                        itx = itnn;
                                        ity = (sbyte)(-itm);
                                    }
                                    if (HumanNarabuDirec[a] == 2) {
                                        itx = itm;
                                        ity = (sbyte)(-itnn);
                                    }
                                    if (HumanNarabuDirec[a] == 3) {
                                        itx = itnn;
                                        ity = itm;
                                    }
                                    if (HumanNarabuDirec[a] == 4) {
                                        itx = (sbyte)(-itm);
                                        ity = (sbyte)(-itnn);
                                    }
                                    itnn = itx;
                                    itm = ity;
                                    // 席に近づく
                                    HumanPX[a][HumanPNow[a]] = (short)(HumanPX[a][HumanPMax[a] - 1] + itnn * 20);
                                    HumanPY[a][HumanPNow[a]] = (short)(HumanPY[a][HumanPMax[a] - 1] + itm * 20);

                                    // もしも前の人がいなかったら一つ戻る
                                    int nk = 0;
                                    for (int i = 0; i < HumanMax; i++) {
                                        if (HumanBill[i] == HumanBill[a] && HumanNarabuIndex[a] - 1 == HumanNarabuIndex[i] && a != i && HumanEnabled[i] == 1) {
                                            nk = 1;
                                        }
                                    }

                                    if (nk == 0) {
                                        HumanNarabuIndex[a]--;
                                        Print("前に人がいなかったので削除 " + HumanNarabuIndex[a]);
                                    }
                                }
                            }
                        }
                        DebugCode = 23;
                        // 横を移動直後
                        if (HumanNarabuLock[a] == 2) {
                            DebugCode = 230;
                            if ((int)HumanPMax[(int)a] > 0 && (int)HumanLastPX[(int)a] == 0 && (int)HumanLastPY[a] == 0) {
                                HumanLastPX[a] = (short)HumanPX[a][HumanPMax[a] - 1];
                                HumanLastPY[a] = (short)HumanPY[a][HumanPMax[a] - 1];
                                if (HumanBill[(int)a] >= 0) {
                                    if (HumanNarabuNon[a] == 0) {
                                        BillInNow[(int)HumanBill[(int)a]]++;
                                    }

                                    // The seat is the lowest HumanBillMax not used by another
                                    // resident at the same building who has already entered, with
                                    // 0 reserved; TList serves as scratch. If others hold 1 and 2,
                                    // the seat is 3.
                                    for (int i = 0; i < 32; i++) {
                                        TList[(int)i] = 0;
                                    }
                                    TList[0] = 1;
                                    for (int i = 0; i < HumanMax; i++) {
                                        if (HumanEnabled[i] > 0 && HumanBill[(int)a] == HumanBill[(int)i] && (int)a != i) {
                                            if (HumanLastPX[i] != 0 || HumanLastPY[i] != 0) {
                                                TList[(int)HumanBillMax[i]] = 1;
                                            }
                                        }
                                    }
                                    for (int i = 0; i < TList.Length; i++) {
                                        if (TList[i] == 0) {
                                            HumanBillMax[a] = (short)i;
                                            break;
                                        }
                                    }

                                    // HumanAction runs once on entry, after the seat is known.
                                    HumanAction(a);

                                    // 交流中ならバラバラになるように
                                    if (HumanMeetHost[a] == 1) {
                                        HumanPX[a][(int)HumanPMax[a] - 1] = (short)(HumanPX[a][HumanPMax[a] - 1] - 50 + 50);
                                        HumanPY[a][(int)HumanPMax[a] - 1] = (short)(HumanPY[a][HumanPMax[a] - 1] + 50 + 50);
                                    } else if (HumanMeetHost[a] >= 2) {
                                        HumanPX[a][(int)HumanPMax[a] - 1] = (short)(HumanPX[a][HumanPMax[a] - 1] + 150 + 50);
                                        HumanPY[a][(int)HumanPMax[a] - 1] = (short)(HumanPY[a][HumanPMax[a] - 1] - 150 + 50);
                                    }
                                }
                            }
                            DebugCode = 234;
                            // HumanPNow at or past HumanPMax means arrival, and the resident is
                            // placed exactly on the final waypoint.
                            if (HumanPNow[a] >= HumanPMax[a]) {
                                HumanTempAnime[a] = 0;
                                if (HumanPMax[a] > 0) {
                                    HumanX[a] = (short)HumanPX[a][HumanPMax[a] - 1];
                                    HumanY[a] = (short)HumanPY[a][HumanPMax[a] - 1];
                                }
                                DebugCode = 235;
                                // 交流があれば交流成立かチェック
                                if (HumanGoMeet[a] >= 0) {
                                    if (MeetFirstTime[(int)HumanGoMeet[a]] == 0) {
                                        MeetFirstTime[(int)HumanGoMeet[a]] = 1;
                                    }
                                    MeetHumanNowList[(int)HumanGoMeet[a]][(int)MeetHumanNow[(int)HumanGoMeet[a]]] = (short)a;
                                    MeetHumanNow[(int)HumanGoMeet[a]]++;
                                    if ((int)MeetHumanNow[(int)HumanGoMeet[a]] == (int)MeetHumanMax[(int)HumanGoMeet[a]]) {
                                        MeetTime[(int)HumanGoMeet[a]] = 1;
                                        int mai = 0;
                                        int roll = (int)Rndm(20);
                                        if (roll <= 0) {
                                            mai = 4;
                                        } else if (roll <= 6) {
                                            mai = 46;
                                        } else if (roll <= 12) {
                                            mai = 47;
                                        } else {
                                            mai = 1;
                                        }
                                        CallFuki(0, mai, 0, 50, (int)HumanObjec[(int)a]);
                                    }
                                }
                                // Writing the current position into waypoint HumanPNow leaves the
                                // step below nothing to walk toward this tick.
                                HumanPX[a][(int)HumanPNow[a]] = HumanX[a];
                                HumanPY[a][(int)HumanPNow[a]] = HumanY[a];
                                // 次の目的地を探す
                                DebugCode = 236;
                                // Meet-up members then wait in mode 4, a resident arriving home
                                // idles hidden with a 50-tick stop, and any other building gives
                                // mode 2, where HumanAction runs each tick; the vehicle is cleared
                                // in all three cases. Without a target building the resident idles
                                // after 25 ticks.
                                if (HumanBill[a] >= 0) {
                                    if (HumanMeetHost[a] >= 1) {
                                        HumanMode[a] = 4;
                                    } else if (HumanHome[a] == HumanBill[(int)a]) {
                                        HumanMode[a] = 0;
                                        HumanStop[a] = 50;
                                        ObjecVisible[(int)HumanObjec[(int)a]] = 0;
                                    } else {
                                        HumanMode[a] = 2;
                                    }
                                    HumanCarIndex[a] = 0;
                                } else {
                                    HumanStop[a] = 25;
                                    HumanMode[a] = 0;
                                }
                                HumanTime[a] = 0;
                                HumanNarabuLock[a] = 0;
                                DebugCode = 237;
                            }
                        }
                        DebugCode = 24;
                        // CheckGetOff runs on every mode 1 tick, after the arrival handling and
                        // before the step.
                        CheckGetOff(a);
                        // tidou_mode is 1 on both paths of this block, so a step is taken whenever
                        // the resident is off its current waypoint.
                        if (tidou_mode == 1) {
                            if (HumanX[a] != HumanPX[a][(int)HumanPNow[a]] || HumanY[a] != HumanPY[a][(int)HumanPNow[a]]) {
                                // 進行方向を決定 ------------------------------------------
                                int it;
                                // The heading from Atan2 is kept in degrees, and HumanWalkLong
                                // counts the steps since the trip began.
                                it = Atan2((int)HumanX[a], (int)HumanY[a], (int)HumanPX[a][(int)HumanPNow[a]], (int)HumanPY[a][(int)HumanPNow[a]]);
                                HumanWalkLong[a]++;
                                if (HumanWalkLong[a] == 1) {
                                    HumanDegree[a] = (short)it;
                                }
                                HumanDegree[a] = (short)it;
                                // Step length is 15 on foot, 20 for a group member that is not
                                // first, 23 in vehicle 5 and 30 in vehicle 6, the vehicle values
                                // winning.
                                int move_speed = 15;
                                if (HumanGyoretu[a] >= 0) {
                                    if (GyoretuHuman[(int)HumanGyoretu[a]][0] != a) {
                                        move_speed = 20;
                                    }
                                }
                                HumanCarCount[a] = (short)(HumanCarCount[a] + 1);
                                if (HumanCarCount[a] > 20) {
                                    HumanCarCount[a] = 20;
                                }
                                if (HumanCarIndex[a] == 5) {
                                    move_speed = 23;
                                }
                                if (HumanCarIndex[a] == 6) {
                                    move_speed = 30;
                                }
                                // The sine and cosine tables are indexed in 1.5-degree steps as
                                // (degree + 90 + 360) * 2 / 3 modulo 240, so they need 240
                                // entries; heading 0 reads index 60. The table value is scaled by
                                // move_speed / 100.
                                int itx = (int)sintbl[(HumanDegree[a] + 90 + 360) * 2 / 3 % (360 * 2 / 3)] * move_speed / 100;
                                int ity = (int)costbl[(HumanDegree[a] + 90 + 360) * 2 / 3 % (360 * 2 / 3)] * move_speed / 100;
                                // Steps that land on ±38 or ±51 along one axis snap the position
                                // to the grid (40 or 50) and set a rounded step.
                                // This keeps diagonal movement on the grid lines.
                                if (itx == 38) {
                                    HumanX[a] = (short)(HumanX[a] / 40 * 40);
                                    HumanY[a] = (short)(HumanY[a] / 40 * 40);
                                    itx = 40;
                                }
                                if (itx == -38) {
                                    HumanX[a] = (short)(HumanX[a] / 40 * 40);
                                    HumanY[a] = (short)(HumanY[a] / 40 * 40);
                                    itx = -40;
                                }
                                if (ity == 38) {
                                    HumanX[a] = (short)(HumanX[a] / 40 * 40);
                                    HumanY[a] = (short)(HumanY[a] / 40 * 40);
                                    ity = 40;
                                }
                                if (ity == -38) {
                                    HumanX[a] = (short)(HumanX[a] / 40 * 40);
                                    HumanY[a] = (short)(HumanY[a] / 40 * 40);
                                    ity = -40;
                                }
                                if (itx == 51) {
                                    HumanX[a] = (short)(HumanX[a] / 50 * 50);
                                    HumanY[a] = (short)(HumanY[a] / 50 * 50);
                                    itx = 50;
                                }
                                if (itx == -51) {
                                    HumanX[a] = (short)(HumanX[a] / 50 * 50);
                                    HumanY[a] = (short)(HumanY[a] / 50 * 50);
                                    itx = -50;
                                }
                                if (ity == 51) {
                                    HumanX[a] = (short)(HumanX[a] / 50 * 50);
                                    HumanY[a] = (short)(HumanY[a] / 50 * 50);
                                    ity = 50;
                                }
                                if (ity == -51) {
                                    HumanX[a] = (short)(HumanX[a] / 50 * 50);
                                    HumanY[a] = (short)(HumanY[a] / 50 * 50);
                                    ity = -50;
                                }

                                // When a step crosses into another map cell whose MapIndex is 3
                                // and whose building has KentikuPoint 21, that building charges 2:
                                // a bubble, 2 more BillRieki, one more BillRaikyaku, Calcu with
                                // the kind's KentikuFormX, and 2 off savings. The variable it is
                                // reused for the amount, and savings may dip below zero until the
                                // clamp at the end.
                                if (HumanX[a] / 600 != ((int)HumanX[a] + itx) / 600 || HumanY[a] / 600 != ((int)HumanY[a] + ity) / 600) {
                                    if (MapIndex[((int)HumanX[a] + itx) / 600][((int)HumanY[a] + ity) / 600] == 3) {
                                        int it3 = (int)MapData[((int)HumanX[a] + itx) / 600][((int)HumanY[a] + ity) / 600];
                                        if (KentikuPoint[(int)BillKentiku[(int)it3]] == 21) {
                                            it = 2;
                                            CallFuki(4, 0, it, 0, BillObjec[(int)it3]);
                                            BillRieki[(int)it3] += it;
                                            BillRaikyaku[(int)it3]++;
                                            Calcu(it, KentikuFormX[(int)BillKentiku[(int)it3]]);
                                            HumanChokin[a] -= it;
                                        }
                                    }
                                }
                                HumanX[a] = (short)((int)HumanX[a] + itx);
                                HumanY[a] = (short)((int)HumanY[a] + ity);
                                chk_move = 1;
                            }
                        }
                        // Walking frames cycle through HumanTempAnime 0 to 47, and WalkAnime is
                        // indexed by HumanTempAnime / 4 modulo 4, so the frame changes every 4
                        // ticks.
                        if (chk_move == 1) {
                            // アニメ切り替え -----------------------------
                            HumanTempAnime[a]++;
                            int fm = 4;
                            if (HumanTempAnime[a] >= fm * 12) {
                                HumanTempAnime[a] = 0;
                            }
                            // The direction term ((360 - degree + 135) % 360) / 90 gives 0 to 3:
                            // heading 90 gives 0, 0 gives 1, 270 gives 2 and 180 gives 3. Each
                            // vehicle has its own base frame with three frames per direction, and
                            // vehicle 6 uses two.
                            if (HumanCarIndex[a] > 0) {
                                if (HumanCarIndex[a] == 1) {
                                    HumanAnime[a] = (short)(100 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                                } else if (HumanCarIndex[a] == 2) {
                                    HumanAnime[a] = (short)(120 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                                } else if (HumanCarIndex[a] == 3) {
                                    HumanAnime[a] = (short)(140 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                                } else if (HumanCarIndex[a] == 4) {
                                    HumanAnime[a] = (short)(270 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                                } else if (HumanCarIndex[a] == 5) {
                                    HumanAnime[a] = (short)(160 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                                } else if (HumanCarIndex[a] == 6) {
                                    HumanAnime[a] = (short)(290 + HumanTempAnime[a] / fm % 2 + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 2);
                                }
                            } else if (homegen >= 0 && KentikuPoint[(int)BillKentiku[homegen]] == 44) { // ゲートウェイの時バック
                                HumanAnime[a] = (short)(16 + (((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 1));
                            } else {
                                HumanAnime[a] = (short)(0 + WalkAnime[HumanTempAnime[a] / fm % 4] + ((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                            }
                        } else {
                            // A resident that did not step this tick shows the first frame of its
                            // current direction.
                            HumanAnime[a] = (short)(((360 - HumanDegree[a] + 90 + 45) % 360 / 90) * 3);
                        }
                    }
                    DebugCode = 3;
                    // バス停バス
                    if (HumanMode[a] == 2) {
                        DebugCode = 30;
                        HumanAction(a);
                        HumanTime[a] = (short)(HumanTime[a] + 1);
                    }
                    DebugCode = 5;
                    // 集合場所
                    if (HumanMode[a] == 4) {
                        HumanTime[a] = (short)(HumanTime[a] + 1);
                        if (MeetTime[(int)HumanGoMeet[a]] > 0) {
                            if (HumanMeetHost[a] == 1) {
                                HumanAnime[a] = 3;
                            } else {
                                HumanAnime[a] = 6;
                            }
                        } else if (HumanTime[a] % 130 > 85) {
                            if (HumanTime[a] % 130 < 85) {
                                HumanAnime[a] = 6;
                            } else if (HumanTime[a] % 130 < 100) {
                                HumanAnime[a] = 3;
                            } else if (HumanTime[a] % 130 < 115) {
                                HumanAnime[a] = 6;
                            } else if (HumanTime[a] % 130 < 130) {
                                HumanAnime[a] = 3;
                            }
                        } else {
                            HumanAnime[a] = 6;
                        }
                        // 交流がキャンセルになったら
                        if (MeetTime[(int)HumanGoMeet[a]] == 0) {
                            if (HumanTime[a] > 200) {
                                MeetTime[(int)HumanGoMeet[a]] = 999;
                                Print("集合キャンセル");
                            }
                        }
                    }

                    // 銭湯で洗ってるとき
                    if (HumanMode[a] == 6) {
                        HumanTime[a] = (short)(HumanTime[a] + 1);
                        if (HumanTime[a] % 60 < 15) {
                            HumanAnime[a] = 3;
                        } else if (HumanTime[a] % 60 < 30) {
                            HumanAnime[a] = 6;
                        } else if (HumanTime[a] % 60 < 45) {
                            HumanAnime[a] = 3;
                        } else if (HumanTime[a] % 60 < 60) {
                            HumanAnime[a] = 6;
                        }
                    }

                    // オブジェクトの座標を変える
                    ObjecWX[(int)HumanObjec[(int)a]] = 16;
                    ObjecWY[(int)HumanObjec[(int)a]] = 29;
                    ObjecSY[(int)HumanObjec[(int)a]] = 30;
                    // Each buffer shifts left one slot per tick and the new point goes last; the
                    // first row's length is used for every row and must be at least 2.
                    for (int i = 0; i < (HumanAverageX[0].Length - 1); i++) {
                        HumanAverageX[a][i] = HumanAverageX[a][i + 1];
                        HumanAverageY[a][i] = HumanAverageY[a][i + 1];
                    }
                    HumanAverageX[(int)a][(int)(HumanAverageX[0].Length - 1)] = (short)(HumanX[(int)a] * 60 / 12 / 100 - HumanY[(int)a] * 60 / 12 / 100 + ObjecWX[(int)HumanObjec[a]] + 6);
                    HumanAverageY[(int)a][(int)(HumanAverageX[0].Length - 1)] = (short)(HumanX[(int)a] * 30 / 12 / 100 + HumanY[(int)a] * 30 / 12 / 100 - ObjecWY[(int)HumanObjec[a]] + 1 + TakasaY(a));
                    // A new point more than 50 away in X or Y from the previous one counts as a
                    // jump, and the whole buffer is filled with it, so the average snaps instead
                    // of sliding across.
                    if (HumanAverageX[(int)a][(int)(HumanAverageX[0].Length - 1)] - 50 <= HumanAverageX[a][(int)(HumanAverageX[0].Length - 2)] && HumanAverageX[a][(int)(HumanAverageX[0].Length - 1)] + 50 >= HumanAverageX[a][(int)(HumanAverageX[0].Length - 2)] && HumanAverageY[a][(int)(HumanAverageX[0].Length - 1)] - 50 <= HumanAverageY[a][(int)(HumanAverageX[0].Length - 2)] && HumanAverageY[a][HumanAverageX[0].Length - 1] + 50 >= HumanAverageY[a][HumanAverageX[0].Length - 2]) {
                    } else {
                        for (int i = 0; i < (HumanAverageX[0].Length - 1); i++) {
                            HumanAverageX[a][i] = HumanAverageX[a][HumanAverageX[0].Length - 1];
                            HumanAverageY[a][i] = HumanAverageY[a][HumanAverageX[0].Length - 1];
                        }
                    }

                    int humanx = 0;
                    int humany = 0;
                    for (int i = 0; i < HumanAverageX[0].Length; i++) {
                        humanx += HumanAverageX[a][i];
                        humany += HumanAverageY[a][i];
                    }

                    humanx /= HumanAverageX[0].Length;
                    humany /= HumanAverageY[0].Length;
                    // A non-zero HumanZX or HumanZY overrides the averaged position.
                    if (HumanZX[(int)a] == 0 && HumanZY[(int)a] == 0) {
                        ObjecX[(int)HumanObjec[(int)a]] = (short)humanx;
                        ObjecY[(int)HumanObjec[(int)a]] = (short)humany;
                    } else {
                        ObjecX[(int)HumanObjec[(int)a]] = HumanZX[(int)a];
                        ObjecY[(int)HumanObjec[(int)a]] = HumanZY[(int)a];
                    }
                }
                // A group's first member pushes its position, visibility and frame onto the front
                // of the group's trail each tick. It skips the push while in mode 2 or 4 at a
                // non-home building with KentikuLook 1, or while queued beyond the kind's
                // KentikuInMax, and the trail then stands still.
                if (HumanGyoretu[a] >= 0 && GyoretuHuman[(int)HumanGyoretu[a]][0] == a) {
                    if (((HumanMode[a] == 2 || HumanMode[a] == 4) && (HumanHome[a] != HumanBill[a] && HumanBill[a] >= 0 && KentikuLook[(int)BillKentiku[(int)HumanBill[a]]] == 1)) || (HumanBill[a] >= 0 && HumanNarabuIndex[a] > KentikuInMax[(int)BillKentiku[(int)HumanBill[a]]] - 1)) {
                    } else {
                        for (int i = GyoretuX[0].Length - 1; i > 0; i--) {
                            GyoretuX[(int)HumanGyoretu[a]][(int)i] = GyoretuX[(int)HumanGyoretu[a]][i - 1];
                            GyoretuY[(int)HumanGyoretu[a]][(int)i] = GyoretuY[(int)HumanGyoretu[a]][i - 1];
                            GyoretuVisible[(int)HumanGyoretu[(int)a]][(int)i] = GyoretuVisible[(int)HumanGyoretu[(int)a]][i - 1];
                        }
                        GyoretuX[(int)HumanGyoretu[(int)a]][0] = HumanX[(int)a];
                        GyoretuY[(int)HumanGyoretu[(int)a]][0] = HumanY[(int)a];
                        GyoretuVisible[(int)HumanGyoretu[(int)a]][0] = ObjecVisible[(int)HumanObjec[(int)a]];
                        for (int i = GyoretuX[0].Length - 1; i > 0; i--) {
                            GyoretuAnime[(int)HumanGyoretu[(int)a]][(int)i] = GyoretuAnime[(int)HumanGyoretu[(int)a]][i - 1];
                        }
                        GyoretuAnime[(int)HumanGyoretu[(int)a]][0] = HumanAnime[a];
                    }
                }
                // A follower at place lan in GyoretuHuman replays trail entry lan * 8, clamped to
                // the last entry, so each place trails 8 pushes behind; place 2 reads entry 16.
                // Its mode is forced to 0, and a follower with a lower index than its leader reads
                // the trail before this tick's push.
                if (HumanGyoretu[a] >= 0) {
                    if (GyoretuHuman[(int)HumanGyoretu[a]][0] != a) {
                        int lan = 0;
                        for (int i = 0; i < GyoretuHuman[(int)HumanGyoretu[(int)a]].Length; i++) {
                            if (GyoretuHuman[(int)HumanGyoretu[a]][i] == a) {
                                lan = i;
                            }
                        }
                        int hand = lan * 8;
                        if (hand >= GyoretuX[(int)HumanGyoretu[(int)a]].Length) {
                            hand = GyoretuX[(int)HumanGyoretu[(int)a]].Length - 1;
                        }
                        HumanMode[a] = 0;
                        int henkou = 0;
                        // henkou marks that the follower actually moved; then it copies the
                        // recorded frame, otherwise a frame below 12 is rounded down to the
                        // standing frame of its direction. A follower that did not move is hidden
                        // while the leader shows frame 90.
                        if (GyoretuX[(int)HumanGyoretu[(int)a]][hand] != HumanX[(int)a] || GyoretuY[(int)HumanGyoretu[(int)a]][hand] != HumanY[(int)a]) {
                            henkou = 1;
                        }
                        HumanX[a] = (short)GyoretuX[(int)HumanGyoretu[a]][hand];
                        HumanY[a] = (short)GyoretuY[(int)HumanGyoretu[a]][hand];
                        ObjecVisible[(int)HumanObjec[(int)a]] = GyoretuVisible[(int)HumanGyoretu[(int)a]][(int)hand];
                        if (henkou == 1) {
                            HumanAnime[a] = GyoretuAnime[(int)HumanGyoretu[(int)a]][(int)hand];
                        } else if (HumanAnime[a] < 12) {
                            HumanAnime[a] = (short)((int)(HumanAnime[a] / 3) * 3);
                        }
                        if (HumanAnime[(int)GyoretuHuman[(int)HumanGyoretu[(int)a]][0]] == 90 && henkou == 0) {
                            ObjecVisible[(int)HumanObjec[(int)a]] = 0;
                        }
                    }
                }
            }

            // Savings are clamped at zero for every slot after each tick, which absorbs the
            // crossing charges taken during the step.
            if (HumanChokin[a] < 0) {
                HumanChokin[a] = 0;
            }
        }
    }
}
}
