/*
 * Keeps a running list of the food types that a plate's empty places still take, and answers
 * drag-and-drop questions from it. ResetTheValues and the two Recreate calls set the phase and
 * rebuild the list. RemoveTypeFromCurrentAcceptedTypeIDs then strikes a place's types as an item
 * goes in. Acceptance needs the type to be in the list and also an empty place that takes it in
 * the current phase. Places are scanned in child order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Keeps the food types a plate still accepts over its LocationHolders (its children). A new
    /// plate takes the before-preparation types; once prepared it takes only the
    /// after-preparation types; a plate made for a customer order takes both.
    /// </summary>
    public class LocationHolderManager : MonoBehaviour
    {
        private enum AcceptancePhase { BeforePreparation, AfterPreparation, OnCustomer }

        private LocationHolder[] locationHolders;
        private AcceptancePhase acceptancePhase;
        /// <summary>
        /// Can hold duplicates when several empty places take the same type. List.Remove strikes
        /// one occurrence per call.
        /// </summary>
        private List<FoodTypeData> currentAcceptedTypeIDs = new List<FoodTypeData>();

        /// <summary>
        /// The places, looked up on first use: the plate cell may call in before this Awake.
        /// </summary>
        private LocationHolder[] LocationHolders
        {
            get
            {
                if (locationHolders == null)
                {
                    locationHolders = GetComponentsInChildren<LocationHolder>(true);
                }
                return locationHolders;
            }
        }

        public void ResetTheValues()
        {
            acceptancePhase = AcceptancePhase.BeforePreparation;
            RecreateAcceptedTypeIDs();
        }

        public void RecreateAcceptedTypeIDsAfterPreparation()
        {
            acceptancePhase = AcceptancePhase.AfterPreparation;
            RecreateAcceptedTypeIDs();
        }

        public void RecreateAcceptedTypeIDsOnCustomer()
        {
            acceptancePhase = AcceptancePhase.OnCustomer;
            RecreateAcceptedTypeIDs();
        }

        private void RecreateAcceptedTypeIDs()
        {
            // Filled places add nothing, so a rebuild after items are placed leaves their types
            // out.
            currentAcceptedTypeIDs.Clear();
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                if (locationHolder.IsEmpty())
                {
                    currentAcceptedTypeIDs.AddRange(GetAcceptedTypes(locationHolder));
                }
            }
        }

        /// <summary>
        /// Any other phase, which here is only OnCustomer, yields both lists, with the
        /// before-preparation types first.
        /// </summary>
        private IEnumerable<FoodTypeData> GetAcceptedTypes(LocationHolder locationHolder)
        {
            switch (acceptancePhase)
            {
                case AcceptancePhase.BeforePreparation:
                    return locationHolder.acceptedTypeDatas;
                case AcceptancePhase.AfterPreparation:
                    return locationHolder.acceptedTypeDatasAfterPreparation;
                default:
                    return locationHolder.GetAllAcceptedTypeDatas();
            }
        }

        public void RemoveTheItems()
        {
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                // Inactive ones too: an order copy's plate is removed after its order box is hidden. Items
                // already back in the pool (inactive themselves) are left there.
                foreach (DragAndDropItem item in locationHolder.GetComponentsInChildren<DragAndDropItem>(true))
                {
                    if (item.RootTransform.gameObject.activeSelf)
                    {
                        item.RemoveTheItem();
                    }
                }
            }
        }

        /// <summary>
        /// Also true for a plate with no places at all, since the loop never returns false.
        /// </summary>
        public bool IsAllLocationsFilled()
        {
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                if (locationHolder.IsEmpty())
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanItemBeAccepted(DragAndDropItem draggedItem)
        {
            // The list can still name a type after its place has filled. The place lookup
            // re-checks emptiness, so both tests must pass.
            return currentAcceptedTypeIDs.Contains(draggedItem.CurrentTypeID) && GetLocationHolderForFoodType(draggedItem.CurrentTypeID) != null;
        }

        public LocationHolder GetLocationHolderForFoodType(FoodTypeData foodType)
        {
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                if (locationHolder.IsEmpty())
                {
                    foreach (FoodTypeData acceptedType in GetAcceptedTypes(locationHolder))
                    {
                        // The first empty place in child order wins: with two empty places taking
                        // the same type, the earlier one is chosen each time.
                        if (acceptedType.Equals(foodType))
                        {
                            return locationHolder;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Must run just before the item is put in its place, while that place is still empty.
        /// </summary>
        public void RemoveTypeFromCurrentAcceptedTypeIDs(DragAndDropItem draggedItem)
        {
            LocationHolder locationHolder = GetLocationHolderForFoodType(draggedItem.CurrentTypeID);
            if (locationHolder != null)
            {
                // Strikes every type this place takes in the phase, not just the dragged one. A
                // place taking types A and B stops offering both once it holds A.
                foreach (FoodTypeData acceptedType in GetAcceptedTypes(locationHolder))
                {
                    currentAcceptedTypeIDs.Remove(acceptedType);
                }
            }
        }

        public int GetOnPlateSpriteIndex(FoodTypeData foodType)
        {
            // Searches every place, filled or not, and both lists regardless of phase. The first
            // match's index is returned.
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                foreach (FoodTypeData acceptedType in locationHolder.GetAllAcceptedTypeDatas())
                {
                    if (acceptedType.Equals(foodType))
                    {
                        return locationHolder.onPlateSpriteIndex;
                    }
                }
            }
            return -1;
        }

        public int GetRemainingItemCount()
        {
            int count = 0;
            foreach (LocationHolder locationHolder in LocationHolders)
            {
                if (locationHolder.IsEmpty())
                {
                    // Counts an empty place once, if it takes at least one type in this phase. Two
                    // empty places, only one of which has types for the phase, give 1.
                    foreach (FoodTypeData acceptedType in GetAcceptedTypes(locationHolder))
                    {
                        count++;
                        break;
                    }
                }
            }
            return count;
        }
    }
}
