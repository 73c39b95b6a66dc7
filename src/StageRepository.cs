/*
 * Holds the fixed table of stage definitions and maps a stage number onto it. The static
 * constructor reads each LevelXX getter once, in order, and stores the resulting LevelModel
 * objects in one shared list. GetLevelModel then turns a 1-based stage number into a list index,
 * wrapping past the last entry. Each getter builds three MissionModel goals and a LevelModel whose
 * object initializer sets GameTime, per-egg weights and MaxNumLucy. Because the list is filled
 * once, every caller asking for the same stage receives the same LevelModel instance.
 */
using System.Collections.Generic;

public class StageRepository
{
    /// <summary>
    /// Filled once by the static constructor and never changed afterwards by this class. Position i
    /// holds the level for stages i+1, i+1+Count and so on.
    /// </summary>
    static List<LevelModel> levelModelList;

    /// <summary>
    /// Runs before the class is first used, so GetLevelModel never sees an empty list.
    /// </summary>
    static StageRepository()
    {
        levelModelList = new List<LevelModel>();

        // The order of these Add calls fixes stage numbering. Moving a line renumbers stages, and
        // adding or removing one changes Count and so where stages wrap around.
        levelModelList.Add(Level01);
        levelModelList.Add(Level02);
        levelModelList.Add(Level03);
        levelModelList.Add(Level04);
        levelModelList.Add(Level05);
        levelModelList.Add(Level06);
        levelModelList.Add(Level07);
        levelModelList.Add(Level08);
        levelModelList.Add(Level09);
        levelModelList.Add(Level10);
        levelModelList.Add(Level11);
        levelModelList.Add(Level12);
        levelModelList.Add(Level13);
        levelModelList.Add(Level14);
        levelModelList.Add(Level15);
        levelModelList.Add(Level16);
        levelModelList.Add(Level17);
        levelModelList.Add(Level18);
        levelModelList.Add(Level19);
        levelModelList.Add(Level20);
        levelModelList.Add(Level21);
        levelModelList.Add(Level22);
        levelModelList.Add(Level23);
        levelModelList.Add(Level24);
        levelModelList.Add(Level25);
        levelModelList.Add(Level26);
        levelModelList.Add(Level27);
        levelModelList.Add(Level28);
        levelModelList.Add(Level29);
        levelModelList.Add(Level30);
        levelModelList.Add(Level31);
        levelModelList.Add(Level32);
        levelModelList.Add(Level33);
        levelModelList.Add(Level34);
        levelModelList.Add(Level35);
    }

    /// <summary>
    /// Returns the shared instance from the list, not a fresh one. A change a caller makes to it
    /// persists for every later call whose stage maps to the same index.
    /// </summary>
    public static LevelModel GetLevelModel(int stage)
    {
        // Shifts the 1-based stage to a 0-based index and wraps by Count, which is 35 here. Stage
        // 1 gives 0 (Level01), stage 35 gives 34 (Level35), and stage 36 gives 35 % 35 = 0, so
        // Level01 again. For stage 0 or below, the C# remainder keeps the dividend's sign: (0 - 1)
        // % 35 = -1, and the list indexer throws ArgumentOutOfRangeException.
        int index = (stage - 1) % levelModelList.Count;
        return levelModelList[index];
    }

    /// <summary>
    /// Used for stage 1, and through wrap-around for 36, 71 and so on. Of the 2.15 total weight set
    /// here, Dave and Sammy hold 1 each, Bob 0.1 and Lucy 0.05. Dave is the DONT_MASH_X target and
    /// Sammy the MASH_ALL_X target. MaxNumLucy is 2, the only value above 1 in this table.
    /// </summary>
    static LevelModel Level01
    {
        get
        {
            // Each getter in this class builds new MissionModel and LevelModel objects on every
            // read. Since only the static constructor reads them, each level is built once.
            MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Dave);
            MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Sammy);
            MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
            LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
            {
                GameTime = 24,
                DaveWeight = 1,
                SammyWeight = 1,
                BobWeight = 0.1f,
                LucyWeight = 0.05f,
                MaxNumLucy = 2,

            };
            return levelModel;
        }
    }
        /// <summary>
        /// Willow and Frank weigh 1 each, Valentine 0.4, Bob 0.1 and Lucy 0.05, for a total of
        /// 2.55. Willow is the DONT_MASH_X target and Frank the MASH_ALL_X target. The third goal
        /// is DONT_FAIL_A_SHOT over Egg.All, as in Level01.
        /// </summary>
        static LevelModel Level02
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Frank);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 24,
                WillowWeight = 1,
                FrankWeight = 1,
                ValentineWeight = 0.4f,
                BobWeight = 0.1f,
                LucyWeight = 0.05f,
                MaxNumLucy = 1
                };
                return levelModel;
            }
        }
        /// <summary>
        /// Two DONT_MASH_X goals, on Rudolph and Toby, plus MASH_ALL_X on Willow. Willow's weight
        /// of 4 is four times each avoided egg's 1, so Willow holds about 65% of the 6.15 total.
        /// GameTime rises to 32 from the 24 of the first two levels.
        /// </summary>
        static LevelModel Level03
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Rudolph);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Willow);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                          RudolphWeight = 1,
                          TobyWeight = 1f,
                          WillowWeight = 4,
                          BobWeight = 0.1f,
                          LucyWeight = 0.05f,
                          MaxNumLucy = 1
                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_X goals on Clark and Valentine, at weight 2 each, against DONT_MASH_X on Willow
        /// at 1. The mash targets therefore carry twice the avoided egg's weight. Lucy's weight
        /// becomes 0.07 here and stays 0.07 in every later level.
        /// </summary>
        static LevelModel Level04
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Clark);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Valentine);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         ClarkWeight = 2f,
                         ValentineWeight = 2f,
                         WillowWeight = 1,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// The first MASH_ALL_EGGS goal, built with the Egg[] overload and listing five eggs.
        /// August, Frank and Sammy weigh 5 each, Toby 0.8 and Rudolph 0.5, and the DONT_MASH_X egg
        /// Clark 0.8. Of the 17.27 total, the three heavy eggs hold 15.
        /// </summary>
        static LevelModel Level05
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Clark);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Toby, Egg.Rudolph, Egg.August, Egg.Frank, Egg.Sammy });
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                       ClarkWeight = 0.8f,
                       TobyWeight = 0.8f,
                       RudolphWeight = 0.5f,
                       AugustWeight = 5,
                       FrankWeight = 5,
                       SammyWeight = 5,
                       BobWeight = 0.1f,
                       LucyWeight = 0.07f,
                       MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_X on August at weight 3, with DONT_MASH_X on Sammy and Toby at 1 each.
        /// Valentine adds 0.4 but is named by no mission here. The total weight is 5.57.
        /// </summary>
        static LevelModel Level06
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Sammy);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Toby);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         AugustWeight = 3f,
                         SammyWeight = 1,
                         TobyWeight = 1,
                         ValentineWeight = 0.4f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Two MASH_ALL_X goals, on Rudolph and Toby at weight 1 each. Sammy and Frank appear only
        /// at 0.1, the same as Bob. The third goal is again DONT_FAIL_A_SHOT over Egg.All.
        /// </summary>
        static LevelModel Level07
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Rudolph);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         RudolphWeight = 1,
                         TobyWeight = 1,
                         SammyWeight = 0.1f,
                         FrankWeight = 0.1f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// First use of the three-argument MissionModel constructor: MASH_X_FOR_Y_TIMES on Willow
        /// with 30. Willow's weight of 8 is four times Dave's 2 and eight times the 1 of Toby and
        /// August, out of a 12.17 total.
        /// </summary>
        static LevelModel Level08
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Dave);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Willow, 30);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         DaveWeight = 2,
                         WillowWeight = 8,
                         TobyWeight = 1,
                         AugustWeight = 1,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_EGGS lists five eggs, each at weight 2, while Dave weighs 0.5. Dave's
        /// DONT_MASH_X goal is built with the three-argument overload, passing 30.
        /// </summary>
        static LevelModel Level09
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Clark, Egg.August, Egg.Willow, Egg.Sammy, Egg.Frank });
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.All);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Dave, 30);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         ClarkWeight = 2,
                         AugustWeight = 2,
                         WillowWeight = 2,
                         SammyWeight = 2,
                         FrankWeight = 2,
                         DaveWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1
                };
                return levelModel;
            } 
        }
        /// <summary>
        /// MASH_ALL_X on Frank and Toby at weight 2 each. August is the DONT_MASH_X target, built
        /// with the three-argument overload and 30, and weighs 0.3. Valentine and Rudolph weigh 0.2
        /// each, for a total of 4.87.
        /// </summary>
        static LevelModel Level10
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Frank);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.August, 30);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 32,
                         FrankWeight = 2,
                         TobyWeight = 2,
                         ValentineWeight = 0.2f,
                         RudolphWeight = 0.2f,
                         AugustWeight = 0.3f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// GameTime drops to 25. Toby (MASH_ALL_X) weighs 1, Valentine (MASH_X_FOR_Y_TIMES with 30)
        /// 0.7 and Frank (DONT_MASH_X) 0.5. The only other weights set here are Bob's and Lucy's.
        /// </summary>
        static LevelModel Level11
        {
            get
            {

                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Valentine, 30);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Frank);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 25,
                         TobyWeight = 1,
                         ValentineWeight = 0.7f,
                         FrankWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// The only MASH_N_EGGS goal in the table, built with the three-argument overload on Toby
        /// and 50. Sammy, the DONT_MASH_X target, has the highest weight at 1, above the 0.7 of
        /// August (MASH_ALL_X) and Toby.
        /// </summary>
        static LevelModel Level12
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_N_EGGS, Egg.Toby, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Sammy);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         TobyWeight = 0.7f,
                         SammyWeight = 1,
                         ClarkWeight = 0.5f,
                         ValentineWeight = 0.5f,
                         AugustWeight = 0.7f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Clark, August and Toby all weigh 0.7, so the two MASH_ALL_X targets and the DONT_MASH_X
        /// target are equal. Rudolph, at 0.5, is named by no mission. GameTime is 24.
        /// </summary>
        static LevelModel Level13
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Clark);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Toby);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 24,
                         ClarkWeight = 0.7f,
                         AugustWeight = 0.7f,
                         TobyWeight = 0.7f,
                         RudolphWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// DONT_FAIL_A_SHOT names Egg.Toby here rather than Egg.All, and Toby is also the
        /// MASH_ALL_X target. Frank (MASH_X_FOR_Y_TIMES with 30) and Toby weigh 1, Dave and August
        /// 0.7.
        /// </summary>
        static LevelModel Level14
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Frank, 30);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Toby);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 25,
                         FrankWeight = 1,
                         TobyWeight = 1,
                         DaveWeight = 0.7f,
                         AugustWeight = 0.7f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_EGGS over four eggs: Frank and Valentine at 0.7, Sammy and Rudolph at 0.5. The
        /// two DONT_MASH_X targets, Clark and Willow, also weigh 0.7, matching the heaviest listed
        /// eggs.
        /// </summary>
        static LevelModel Level15
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Frank, Egg.Valentine, Egg.Sammy, Egg.Rudolph });
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Clark);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         ClarkWeight = 0.7f,
                         WillowWeight = 0.7f,
                         FrankWeight = 0.7f,
                         ValentineWeight = 0.7f,
                         SammyWeight = 0.5f,
                         RudolphWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Willow is both the DONT_MASH_X target and the DONT_FAIL_A_SHOT egg, at weight 0.7. The
        /// three MASH_ALL_EGGS eggs, Clark, Toby and Frank, weigh 0.5 each.
        /// </summary>
        static LevelModel Level16
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Clark, Egg.Toby, Egg.Frank });
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Willow);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         WillowWeight = 0.7f,
                         ClarkWeight = 0.5f,
                         TobyWeight = 0.5f,
                         FrankWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Valentine, a DONT_MASH_X target, has the top weight of 1. The other avoided egg, Frank,
        /// and the listed Clark weigh 0.5, while Rudolph and August weigh 0.7. GameTime is 26.
        /// </summary>
        static LevelModel Level17
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Clark, Egg.Rudolph, Egg.August });
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Valentine);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Frank);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 26,
                         ValentineWeight = 1,
                         FrankWeight = 0.5f,
                         ClarkWeight = 0.5f,
                         RudolphWeight = 0.7f,
                         AugustWeight = 0.7f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_X on Valentine (0.7) and Toby (1) against DONT_MASH_X on Rudolph (1), so the
        /// avoided egg weighs as much as Toby. Only five weights are set, for a total of 2.87.
        /// </summary>
        static LevelModel Level18
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Valentine);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Rudolph);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 27,
                         ValentineWeight = 0.7f,
                         TobyWeight = 1,
                         RudolphWeight = 1,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Sammy (DONT_MASH_X) and August (MASH_ALL_X) weigh 1 each and Clark 0.3. DONT_FAIL_A_SHOT
        /// names Egg.Rudolph, and GameTime is 29.
        /// </summary>
        static LevelModel Level19
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Sammy);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Rudolph);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 29,
                         SammyWeight = 1,
                         AugustWeight = 1,
                         ClarkWeight = 0.3f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_X_FOR_Y_TIMES on Dave with 50, alongside MASH_ALL_X on Frank. Frank and Dave weigh
        /// 1, and Clark, Willow and Toby 0.3 each, for a total of 3.07.
        /// </summary>
        static LevelModel Level20
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Frank);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Dave, 50);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Rudolph);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         FrankWeight = 1,
                         DaveWeight = 1,
                         ClarkWeight = 0.3f,
                         WillowWeight = 0.3f,
                         TobyWeight = 0.3f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// The only level whose three goals are all MASH_ALL_X: Dave, August and Frank, each at
        /// 0.4. With Bob's 0.1 and Lucy's 0.07, the total is 1.37.
        /// </summary>
        static LevelModel Level21
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Dave);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Frank);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         DaveWeight = 0.4f,
                         AugustWeight = 0.4f,
                         FrankWeight = 0.4f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// One MASH_ALL_X goal on Clark against DONT_MASH_X on Frank and August, all three at
        /// weight 1. Rudolph, at 0.5, is named by no mission. GameTime is 25.
        /// </summary>
        static LevelModel Level22
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Clark);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Frank);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.August);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 25,
                         ClarkWeight = 1,
                         FrankWeight = 1,
                         AugustWeight = 1,
                         RudolphWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_X on Rudolph and Willow at 0.7 each, with DONT_FAIL_A_SHOT on August at 0.5.
        /// Frank (0.7) and Sammy (0.5) also carry weight but no mission. GameTime is 24.
        /// </summary>
        static LevelModel Level23
        {
            get
            {

                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Rudolph);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Willow);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.August);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 24,
                         RudolphWeight = 0.7f,
                         WillowWeight = 0.7f,
                         SammyWeight = 0.5f,
                         AugustWeight = 0.5f,
                         FrankWeight = 0.7f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Two DONT_MASH_X targets, Willow and Dave, at 0.5 each, against the MASH_ALL_X target
        /// Clark at 1, so Clark weighs as much as both avoided eggs together. Valentine adds 0.5.
        /// </summary>
        static LevelModel Level24
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Dave);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Clark);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 28,
                         WillowWeight = 0.5f,
                         DaveWeight = 0.5f,
                         ClarkWeight = 1,
                         ValentineWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_EGGS over Sammy (0.7), Toby (0.5) and Clark (0.3). August, which is avoided,
        /// weighs the most here at 1, and Willow 0.5. GameTime 31 is the longest after the 32 of
        /// Level03 to Level10.
        /// </summary>
        static LevelModel Level25
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Sammy, Egg.Toby, Egg.Clark });
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Willow);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.August);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 31,
                         WillowWeight = 0.5f,
                         AugustWeight = 1,
                         SammyWeight = 0.7f,
                         TobyWeight = 0.5f,
                         ClarkWeight = 0.3f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Two MASH_X_FOR_Y_TIMES goals, Willow with 50 and Valentine with 30, both at weight 1,
        /// plus MASH_ALL_X on Sammy at 0.7. No DONT_MASH_X or DONT_FAIL_A_SHOT goal appears.
        /// </summary>
        static LevelModel Level26
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Willow, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Valentine, 30);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Sammy);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         WillowWeight = 1,
                         ValentineWeight = 1,
                         SammyWeight = 0.7f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_EGGS is built here with both an Egg[] and a count of 50, over Toby and Clark at
        /// 0.5 each. Rudolph, a DONT_MASH_X target, weighs 1. GameTime 23 ties Level33 as the
        /// shortest.
        /// </summary>
        static LevelModel Level27
        {
            get

            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Toby, Egg.Clark}, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Rudolph);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Sammy);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 23,
                         RudolphWeight = 1,
                         SammyWeight = 0.5f,
                         TobyWeight = 0.5f,
                         ClarkWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Uses the same Egg[]-plus-count form with 50, over Dave and Willow (0.7 each) and Clark
        /// (0.5). Toby, the DONT_MASH_X target, weighs 1, and DONT_FAIL_A_SHOT names Egg.Sammy.
        /// </summary>
        static LevelModel Level28
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_EGGS, new Egg[] { Egg.Dave, Egg.Willow, Egg.Clark }, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Sammy);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         TobyWeight = 1,
                         DaveWeight = 0.7f,
                         WillowWeight = 0.7f,
                         ClarkWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Willow's MASH_ALL_X goal passes 50 through the three-argument overload, while Dave's
        /// does not. Willow, Dave and the avoided August all weigh 1, for a total of 3.17.
        /// </summary>
        static LevelModel Level29
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Willow, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Dave);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.August);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         WillowWeight =1,
                         DaveWeight = 1,
                         AugustWeight = 1,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Same shape as Level29: MASH_ALL_X on Sammy with 50 and on August without, and
        /// DONT_MASH_X on Toby. Sammy and August weigh 1 and Toby 0.5. GameTime is 24.
        /// </summary>
        static LevelModel Level30
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Sammy, 50);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Toby);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 24,
                         SammyWeight = 1,
                         AugustWeight = 1,
                         TobyWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Same mission types as Level14: MASH_X_FOR_Y_TIMES on Valentine with 30, MASH_ALL_X on
        /// Toby and DONT_FAIL_A_SHOT on Toby. Valentine weighs 1, Willow 0.8 with no mission, and
        /// Toby 0.5.
        /// </summary>
        static LevelModel Level31
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_X_FOR_Y_TIMES, Egg.Valentine, 30);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Toby);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Toby);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 26,
                         ValentineWeight = 1,
                         TobyWeight = 0.5f,
                         WillowWeight = 0.8f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// MASH_ALL_X on Willow at 1.2, above the 0.7 of the two DONT_MASH_X targets, Frank and
        /// Clark. Sammy adds 0.5, for a total of 3.27.
        /// </summary>
        static LevelModel Level32
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Willow);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Frank);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Clark);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 30,
                         WillowWeight = 1.2f,
                         FrankWeight = 0.7f,
                         ClarkWeight = 0.7f,
                         SammyWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Dave (MASH_ALL_X) and the two avoided eggs, Rudolph and Valentine, share weight 0.7,
        /// with Toby and Willow at 0.5. GameTime 23 ties Level27 as the shortest in the table.
        /// </summary>
        static LevelModel Level33
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Dave	);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Rudolph);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Valentine);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 23,
                         DaveWeight = 0.7f,
                         RudolphWeight = 0.7f,
                         ValentineWeight = 0.7f,
                         TobyWeight =0.5f,
                         WillowWeight = 0.5f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Dave (MASH_ALL_X) and Clark (DONT_MASH_X) weigh 1 each, August 0.5 and Toby 0.3.
        /// DONT_FAIL_A_SHOT names Egg.Valentine, and GameTime is 28.
        /// </summary>
        static LevelModel Level34
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Dave);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Clark);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, Egg.Valentine);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 28,
                         DaveWeight = 1,
                         ClarkWeight = 1,
                         AugustWeight = 0.5f,
                         TobyWeight = 0.3f,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }
        /// <summary>
        /// Last entry, at index 34, used for stage 35, then 70, 105 and so on. MASH_ALL_X on Frank
        /// and August at 0.7 each, while the avoided Clark and Sammy weigh 1. GameTime is 25.
        /// </summary>
        static LevelModel Level35
        {
            get
            {
                MissionModel mission01 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.Frank);
                MissionModel mission02 = new MissionModel(MissionModel.MissionType.MASH_ALL_X, Egg.August);
                MissionModel mission03 = new MissionModel(MissionModel.MissionType.DONT_MASH_X, Egg.Clark);
                LevelModel levelModel = new LevelModel(mission01, mission02, mission03)
                {
                    GameTime = 25,
                         FrankWeight = 0.7f,
                         AugustWeight = 0.7f,
                         ClarkWeight = 1,
                         SammyWeight = 1,
                         BobWeight = 0.1f,
                         LucyWeight = 0.07f,
                         MaxNumLucy = 1

                };
                return levelModel;
            }
        }

}
