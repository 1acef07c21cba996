/*
 * Holds a fixed table of scripted tutorial step sequences, one per level key, and hands out the
 * first step of a sequence after linking its steps into a chain. Callers pass either a map number
 * and a level, which are turned into a zero-padded key, or a key string directly. The lookup walks
 * the matching list and sets each step's PreviousState and NextState from its neighbours. A caller
 * can then move through the whole sequence from the returned head without holding the list. All
 * step objects live in one static dictionary built once, so every lookup for a given key returns
 * the same instances.
 */
using System.Collections.Generic;

/// <summary>
/// The class is abstract and its constructor is protected, so it cannot be created with new
/// directly; it is used only through its static members. The table and the lookups are static, so
/// they are shared across the whole process. The dictionary is filled by the type's static
/// initializer before the first GetState call runs. If that initializer throws, for example on a
/// repeated key, the failure appears as a TypeInitializationException on first access. Every later
/// access to the type then fails the same way.
/// </summary>
public abstract class TutorialStateList
{
    /// <summary>
    /// Maps each key to the ordered steps of one scripted tutorial. List position is step order,
    /// because GetState links neighbours by index, so inserting or moving an entry changes what
    /// follows what. Most level lists open with a TapContinueState naming the food types involved,
    /// and every digit-keyed list closes with an argument-free TapContinueState. Each drag to
    /// SlotType.Customer is followed directly by a TipState. Every list builds its own steps with
    /// new, so no instance sits in two lists. Keys must be unique, because the initializer's Add
    /// throws on a repeat.
    /// </summary>
    private static Dictionary<string, List<TutorialState>> tutorialDic = new Dictionary<string, List<TutorialState>>()
    {
        { //(1_1)
            "01_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //1_2
        {
            "01_02",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //1_4
        {
            "01_04",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //1_8
        {
            "01_08",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //1_11
        {
            "01_11",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._2)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._2), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //1_18
        {
            "01_18",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._3)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._3), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_1
        {
            "02_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_2
        {
            "02_02",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0),FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_6
        {
            "02_06",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_14
        {
            "02_14",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_18
        {
            "02_18",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //2_23
        {
            "02_23",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //3_1
        {
            "03_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._0),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //3_11
        {
            "03_11",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._2),FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._2),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._0),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //3_21
        {
            "03_21",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //4_1
        {
            "04_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //4_4
        {
            "04_04",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //4_8
        {
            "04_08",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._2)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate,FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._2),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate,FoodType_Part2._1),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },


        //4_21

        {
            "04_21",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //5_1
        {
            "05_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0),SlotType.Plate),

                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0),SlotType.TapBoard_0),
                new TapBoardState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._5),SlotType.Plate),

                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //5_15
        {
            "05_15",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0),SlotType.Plate),

                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0),SlotType.TapBoard_0),
                new TapBoardState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._5),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1),SlotType.TapBoard_0),
                new TapBoardState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._6),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._2),SlotType.TapBoard_0),
                new TapBoardState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._7),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._3),SlotType.Plate),
                new RollState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //6_1 
        {
            "06_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._0),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //6_4 
        {
            "06_04",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._1),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //6_9
        {
            "06_09",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._2)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._2)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._2),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._2), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._2), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //6_13
        {
            "06_13",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Plate,FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate,FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._2),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._3),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._4),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //7_1
        {
            "07_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //7_3
        {
            "07_03",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //7_8
        {
            "07_08",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //7_10
        {
            "07_10",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._2)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._2), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //7_21
        {
            "07_21",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._3),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._0),SlotType.Plate),

                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //8_1
        {
            "08_01",
            new List<TutorialState>
            {
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Cooker_0,WaitPrepareState.Message.PRODUCT),
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new SwipeState(SwipeState.Direction.LEFT, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new SwipeState(SwipeState.Direction.DOWN, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //8_8
        {
            "08_08",
            new List<TutorialState>
            {
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Cooker_0,WaitPrepareState.Message.PRODUCT),
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new SwipeState(SwipeState.Direction.LEFT, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new SwipeState(SwipeState.Direction.DOWN, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //8_11
        {
            "08_11",
            new List<TutorialState>
            {
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Cooker_0,WaitPrepareState.Message.PRODUCT),
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new SwipeState(SwipeState.Direction.LEFT, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new SwipeState(SwipeState.Direction.DOWN, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //8_15
        {
            "08_15",
            new List<TutorialState>
            {
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Cooker_0,WaitPrepareState.Message.PRODUCT),
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new SwipeState(SwipeState.Direction.LEFT, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new SwipeState(SwipeState.Direction.DOWN, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new RollState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //8_21
        {
            "08_21",
            new List<TutorialState>
            {
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Cooker_0,WaitPrepareState.Message.PRODUCT),
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new SwipeState(SwipeState.Direction.LEFT, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new SwipeState(SwipeState.Direction.DOWN, FoodTypeData.Create(FoodType_Part1.Food,FoodType_Part2._0),SlotType.Cooker_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //9_1
        {
            "09_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.ReadyToServe,FoodType_Part2._0),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //9_3
        {
            "09_03",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //9_8
        {
            "09_08",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //9_11
        {
            "09_11",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //9_21
        {
            "09_21",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.SideFood, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._2),SlotType.Fryer),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.SideFood,FoodType_Part2._0),SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //10_1
        {
            "10_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient, FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //10_4
        {
            "10_04",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0), SlotType.TapBoard_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._2), SlotType.Plate_1),
                new TapBoardState(),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Plate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //11_1
        {
            "11_01",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._0),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0),SlotType.PlateSlot_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //11_4
        {
            "11_04",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._0),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0),SlotType.PlateSlot_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        //11_8
        {
            "11_08",
            new List<TutorialState>
            {
                new TapContinueState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1), FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0)),
                new OneTapCellState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1)),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0),SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate,FoodType_Part2._1),SlotType.Cooker_0),
                new WaitPrepareState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1), WaitPrepareState.Message.DEFAULT),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1),SlotType.PlateSlot_0),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.Ingredient,FoodType_Part2._0), SlotType.Plate),
                new DragItemState(FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._1), SlotType.Customer),
                new TipState(),

                new TapContinueState(),
            }
        },

        {
            "GARBAGE",
            new List<TutorialState>
            {
                new DisposeState()
            }
        }
    };

    /// <summary>
    /// Only derived types can call this constructor, and together with abstract it prevents direct
    /// instantiation. Nothing in the class reads instance state. A derived instance therefore gives
    /// no access to the table beyond the static GetState overloads.
    /// </summary>
    protected TutorialStateList() { }

    /// <summary>
    /// Builds a key in the same shape the table uses from a map number and a level, then passes it
    /// to the string overload, which does the linking and returns the head. Returns null when the
    /// pair has no entry, which is true for most levels. Only a handful per map are listed; map 1,
    /// for example, has levels 1, 2, 4, 8, 11 and 18. Callers must treat null as "no tutorial here"
    /// rather than as an error. This overload cannot reach the GARBAGE entry, because the key it
    /// builds contains only formatted numbers and an underscore.
    /// </summary>
    public static TutorialState GetState(int mapID, int level)
    {
        // D2 pads each number to at least two digits. Map 1, level 4 gives "01" and "04", joined
        // as "01_04"; map 10, level 1 gives "10_01". D2 does not truncate, so level 100 gives
        // "100" and a negative value gives a leading minus, as in "-01". Neither form matches any
        // key, so the call returns null. Table keys must use this exact two-digit shape to be
        // found through this overload.
        string listKey = string.Format("{0}_{1}", mapID.ToString("D2"), level.ToString("D2"));
        // Passing the key on means both entry points share one lookup and one linking pass.
        // Anything the string overload does to the shared step objects also happens on this path.
        return GetState(listKey);
    }

    /// <summary>
    /// Looks up a list directly by key. The int overload uses it, and it is the only route to
    /// non-level entries such as GARBAGE, whose list holds a single DisposeState. Each call relinks
    /// the whole list before returning its head, so the chain is consistent even if an earlier
    /// caller changed the links on those objects. The step objects are the ones built once in the
    /// static table. A second call for the same key therefore returns the very same head instance,
    /// and any fields those objects carry keep their values from earlier use.
    /// </summary>
    public static TutorialState GetState(string listKey)
    {
        // When the key is absent, TryGetValue sets states to null, the default for a
        // reference-typed out value. The ignored bool result is therefore covered by the null
        // check below. A null key behaves differently: Dictionary throws ArgumentNullException
        // rather than returning false.
        tutorialDic.TryGetValue(listKey, out var states);
        // Skips linking when the key is missing. The return line then yields null through the
        // null-conditional index.
        if (states != null)
        {
            // A single pass over the list sets both links for each step from its neighbours. With
            // three steps A, B and C: A gets previous null and next B, B gets A and C, and C gets
            // B and null. In a one-step list such as GARBAGE, the only step ends with both links
            // null. Every assignment overwrites the old value, so running this again on the same
            // list gives the same chain, with no links left over from earlier calls.
            for (int i = 0; i < states.Count; ++i)
            {
                // The first step has no predecessor, so its PreviousState is set to null
                // explicitly instead of keeping whatever it held. This makes the head a reliable
                // starting point when walking backward.
                if (i == 0) states[i].PreviousState = null;
                else states[i].PreviousState = states[i - 1];

                // The bound check keeps index i + 1 inside the list. The last step's NextState is
                // set to null, which is how code walking forward along the chain knows the
                // sequence has ended. In the level lists, that final step is the argument-free
                // TapContinueState.
                if (i + 1 < states.Count) states[i].NextState = states[i + 1];
                else states[i].NextState = null;
            }
        }
        // Returns the head, or null when no list was found. The list itself is not returned, so
        // callers see the sequence only through the head's NextState chain. The expression assumes
        // any list it finds has at least one element, and every list in the table does. An empty
        // list would make index 0 throw ArgumentOutOfRangeException instead of returning null.
        return states?[0];
    }
}
