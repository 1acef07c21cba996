/*
 * Runs one customer seat: it spawns a pooled customer prefab, walks it from a side creation area
 * to the cell, shows its order as items in an order box, counts down its patience and accepts
 * dragged items that match the order. A state field moves from ReadyToCreate to Entrance, Waiting,
 * Leaving and Left, then back to ReadyToCreate. CallNewCustomer starts the cycle, and StartWaiting
 * restarts StartMovementOfCustomer, which walks the customer in and starts the countdown, resumes
 * the countdown, or walks the customer out, depending on that state. Earnings collected in the
 * linked TipCell decide whether a tip appears, and while the tip is active the cell stays in Left
 * until ChangeCellAvailabilityFromTip frees it. Prefab indexes are reserved in a list shared
 * through GamePlayController, so two cells do not spawn the same customer prefab while one is
 * arriving or seated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomerCell : DragAndDropCell
{
    /// <summary>
    /// Index into GamePlayController.CustomerPrefabs, reserved in the shared UsedPrefabIndexes from
    /// spawn until the leaving walk starts.
    /// </summary>
    private int randomPrefabIndex;
    /// <summary>
    /// Index of the creation area the customer is parented to; -1 once the customer sits at the
    /// cell or the cell is reset.
    /// </summary>
    private int creationBoxIndex;
    
    // References
    private TipCell tipCell;
    
    // Lists
    private List<DragAndDropItem> expectedItems;
    
    /// <summary>
    /// Full patience, counted down by 0.1 every 0.1 seconds, so 40 lasts about 40 seconds; the
    /// mood, tip and leave-sound thresholds are fractions of it (30, 20 and 10).
    /// </summary>
    private int customerWaitingTime = 40;

    // Floats
    private float waitingTimeLeft;
    
    // Enumerators
    protected IEnumerator enumInstance;
    /// <summary>
    /// Holds the entrance walk or the countdown (StartWaitingEnum), whichever
    /// StartMovementOfCustomer started, so StopWaiting can halt it; enumInstance holds
    /// StartMovementOfCustomer itself.
    /// </summary>
    protected IEnumerator secondEnumInstance;
    /// <summary>
    /// Jump animation of the entrance walk, handed back through the MoveTheCustomer callback; the
    /// leaving walk's animation is not stored here.
    /// </summary>
    protected IEnumerator customerWalkEnumInstance;
    
    // GameObjects
    private GameObject customer;
    public TipCell TipCell { get => tipCell; set => tipCell = value; }
    
    // Transforms
    private Transform orderBox;
    
    // Scripts
    private TimeBar timeBar;

    // Enums
    private enum StateOfTheCustomer { ReadyToCreate, Entrance, Waiting, Leaving, Left }
    
    // Datas
    private CustomerData currentCustomerData;
    public CustomerData CurrentCustomerData => currentCustomerData;
    
    // States
    private StateOfTheCustomer customerState;
    /// <summary>
    /// True from CallNewCustomer until CreateItemsInOrderBox builds the order, so arriving at the
    /// cell shows each received order only once.
    /// </summary>
    private bool isCurrentDataTransferred;
    
    protected override void OnEnable()
    {
        base.OnEnable();
        // Every game reset returns the cell to an empty, available state; OnDisable unsubscribes
        // so a disabled cell gets no reset calls.
        GamePlayController.OnResetGameMechanics += ResetTheCellDirectly;
        // -1 marks that no countdown has started; the entrance branch of StartMovementOfCustomer
        // starts the order only while the value is negative.
        waitingTimeLeft = -1;
        slotType = SlotType.Customer;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GamePlayController.OnResetGameMechanics -= ResetTheCellDirectly;
    }

    protected virtual void Start()
    {
        orderBox = RootTransform.Find("OrderBox/DropArea");
        timeBar = RootTransform.Find("OrderBox/OrderTimeImage").GetComponent<TimeBar>();
        expectedItems = new List<DragAndDropItem>();
        // tipCell must already be set through TipCell before Start runs, otherwise this line
        // throws; it gives the tip cell a reference back to this cell.
        tipCell.LinkedCustomerCell = this;
        // Start uses the same reset as a game reset, so the cell begins hidden, empty and
        // ReadyToCreate.
        ResetTheCellDirectly();
    }

    /// <summary>
    /// Full reset used on Start and on game reset: clears the order, releases the prefab index and
    /// forgets the customer object.
    /// </summary>
    private void ResetTheCellDirectly()
    {
        ResetBeforeTheWalk();
        ResetAfterTheWalk();
        customerState = StateOfTheCustomer.ReadyToCreate;
        // If the cell was beginning to call a customer, this stops it.
        StopAllCoroutines();
    }

    /// <summary>
    /// First half of the leave flow: hides the order box and clears order data, order items and
    /// waiting coroutines.
    /// </summary>
    private void ResetBeforeTheWalk()
    {
        orderBox.parent.gameObject.SetActive(false);
        waitingTimeLeft = -1;
        currentCustomerData = null;
        isCurrentDataTransferred = false;
        
        // Order box items are removed before the list is cleared, because RemoveCellElements walks
        // that list.
        RemoveCellElements();
        expectedItems.Clear();

        StopWaiting();
    }

    /// <summary>
    /// Releases the reserved prefab index so other cells may spawn it again, and forgets the
    /// customer and its creation area.
    /// </summary>
    private void ResetAfterTheWalk()
    {
        GamePlayController.Instance.UsedPrefabIndexes.Remove(randomPrefabIndex);
        customer = null;
        creationBoxIndex = -1;
    }

    // Stops all the started coroutines about waiting process
    private void StopWaiting()
    {
        // Stops the waiting order
        if (enumInstance != null)
            StopCoroutine(enumInstance);
        
        // Stops the waiting order
        if (secondEnumInstance != null)
            StopCoroutine(secondEnumInstance);
        
        // Stops the waiting order
        if (customerWalkEnumInstance != null)
            StopCoroutine(customerWalkEnumInstance);

        // Nulling lets the next call skip these StopCoroutine calls. The leaving walk is started
        // without being stored in any of these fields, so it is not stopped here.
        enumInstance = null;
        customerWalkEnumInstance = null;
        secondEnumInstance = null;
    }
    
    /// <summary>
    /// true frees the cell as ReadyToCreate with raycasts off; false claims it for an arriving
    /// customer as Entrance with raycasts on.
    /// </summary>
    private void ChangeCellAvailability(bool condition)
    {
        // If cell is available
        if (condition == true)
        {
            customerState = StateOfTheCustomer.ReadyToCreate;
            MakeRaycast(false);
        }
        else
        {
            customerState = StateOfTheCustomer.Entrance;
            MakeRaycast(true);
        }
    }

    /// <summary>
    /// Counterpart to CustomerWalkedOut: stops the waiting coroutines and frees the cell only when
    /// the state is already Left; if the customer is still walking out, CustomerWalkedOut frees it
    /// later provided tipCell.IsActive is then false.
    /// </summary>
    public void ChangeCellAvailabilityFromTip()
    {
        // Stops the waiting order
        StopWaiting();
        
        // If cell is available
        if (customerState == StateOfTheCustomer.Left)
            ChangeCellAvailability(true);
    }
    
    /// <summary>
    /// Stores the order, claims the cell as Entrance, reserves and spawns a prefab, and places it
    /// one frame later; if the pool returns null, the cell stays in Entrance with no customer.
    /// </summary>
    public void CallNewCustomer(CustomerData customerData)
    {
        currentCustomerData = customerData;
        isCurrentDataTransferred = true;
        
        ChangeCellAvailability(false);
        
        CreateNewCustomer();
        
        // Start to create the new customer and its order
        if (customer != null)
            StartCoroutine(CreateCustomerInCreationArea());
        else
            Debug.Log("There is a problem with Customer Object Pool");
    }

    private void CreateNewCustomer()
    {
        // Re-rolls until the index is not reserved by another cell; the int form of Random.Range
        // excludes the upper bound, so results run from 0 to Count-1.
        randomPrefabIndex = Random.Range(0, GamePlayController.Instance.CustomerPrefabs.Count);
        while (GamePlayController.Instance.UsedPrefabIndexes.Count > 0 && GamePlayController.Instance.UsedPrefabIndexes.Contains(randomPrefabIndex))
        {
            randomPrefabIndex = Random.Range(0, GamePlayController.Instance.CustomerPrefabs.Count);
        }
        GamePlayController.Instance.UsedPrefabIndexes.Add(randomPrefabIndex);
        customer = MF_AutoPool.Spawn(GamePlayController.Instance.CustomerPrefabs[randomPrefabIndex]);
    }

    private IEnumerator CreateCustomerInCreationArea()
    {
        // Wait end of the frame (so that the Object Pool can create gameObject, wait 1 frame)
        yield return new WaitForEndOfFrame();
        
        // An EAST-facing customer starts at a random creation area; any other direction starts at
        // the area opposite its facing, so a WEST-facing customer appears in the east area.
        if (customer.GetComponentInChildren<Customer>().direction == Customer.Direction.EAST)
        {
            creationBoxIndex = Random.Range(0, GamePlayController.Instance.CustomerCreationAreas.Count);
        }
        else
        {
            creationBoxIndex = GetCustomerEnterIndex(customer.GetComponentInChildren<Customer>().direction);
        }
        
        ArrangeTransformSettings(customer.transform, GamePlayController.Instance.CustomerCreationAreas[creationBoxIndex].transform);
        
        // SetAsFirstSibling draws the customer behind the area's other children.
        customer.transform.SetAsFirstSibling();
        
        // With the state still Entrance, StartWaiting starts the walk to the cell.
        StartWaiting();
    }

    /// <summary>
    /// Stops the previous movement, countdown and jump coroutines before starting
    /// StartMovementOfCustomer, so at most one of each chain runs; the branch it takes is chosen by
    /// customerState.
    /// </summary>
    private void StartWaiting()
    {
        // Stops the waiting order
        StopWaiting();
        
        // Starts a fresh one
        enumInstance = StartMovementOfCustomer();
        StartCoroutine(enumInstance);
    }

    /// <summary>
    /// Manages the movement process for the existing customer
    /// </summary>
    private IEnumerator StartMovementOfCustomer()
    {
        // If there is a customer, move it to the customer cell
        if (customer != null)
        {
            Vector3 startPos = Vector3.zero;
            Vector3 endPos = Vector3.zero;
            
            // If the customer just entered
            if (customerState == StateOfTheCustomer.Entrance)
            {
                // Moves the customer to the positioned customer cell
                startPos = customer.transform.position;
                endPos = RootTransform.position;

                // The jump animation is stored through the callback so StopWaiting can cut it
                // short; the yield makes the rest of this branch wait until the walk ends.
                secondEnumInstance = MoveTheCustomer(customer, startPos, endPos,
                    x => { customerWalkEnumInstance = x; });
                yield return StartCoroutine(secondEnumInstance);

                // Checked again after the walk because the field can change while it runs.
                if (customer != null)
                {
                    // -1 marks that the customer now sits at the cell; the Leaving branch then
                    // picks a random area to parent it to.
                    creationBoxIndex = -1;
                    ArrangeTransformSettings(customer.transform, RootTransform);
                    customer.transform.SetAsFirstSibling();

                    // Starts the order only for fresh data with no countdown running, so
                    // re-entering this branch neither resets patience nor duplicates order items.
                    if (waitingTimeLeft < 0 && isCurrentDataTransferred == true)
                    {
                        // Example: patience starts at 40, and StartWaitingEnum runs it down to 20
                        // (mood 1), 10 (mood 2) and 0 (walk out).
                        waitingTimeLeft = customerWaitingTime;
                        customerState = StateOfTheCustomer.Waiting;

                        CreateItemsInOrderBox(currentCustomerData);

                        // Create a secondEnumInstance which is the simple waiting enumerator (Used for the continuity of the waitingEnum order)
                        secondEnumInstance = StartWaitingEnum();
                        StartCoroutine(secondEnumInstance);
                    }
                }
            }

            else if (customerState == StateOfTheCustomer.Waiting && waitingTimeLeft > 0)
            {
                // Resumes the countdown from the current waitingTimeLeft; this is how a served
                // item that restarted the chain continues the wait.
                secondEnumInstance = StartWaitingEnum();
                StartCoroutine(secondEnumInstance);
            }
            
            // If the customer left and moves to its target(creation) box
            else if (customerState == StateOfTheCustomer.Leaving)
            {
                // Both branches walk to the creation area on the side the customer faces;
                // creationBoxIndex only chooses the area the customer is parented to, picked at
                // random when it is -1 after sitting at the cell.
                if (creationBoxIndex >= 0 && creationBoxIndex < GamePlayController.Instance.CustomerCreationAreas.Count)
                {
                    endPos = GamePlayController.Instance.CustomerCreationAreas[GetCustomerExitIndex(customer.GetComponentInChildren<Customer>().direction)].transform.position;
                }
                else
                {
                    creationBoxIndex = Random.Range(0, GamePlayController.Instance.CustomerCreationAreas.Count);
                    endPos = GamePlayController.Instance.CustomerCreationAreas[GetCustomerExitIndex(customer.GetComponentInChildren<Customer>().direction)].transform.position;
                }

                customer.transform.SetParent(GamePlayController.Instance.CustomerCreationAreas[creationBoxIndex]
                    .transform);
                customer.transform.SetAsFirstSibling();
                
                startPos = customer.transform.position;
                // Neither yielded nor stored, so the walk runs on its own; when it ends, the
                // Action<GameObject> overload returns the object to the pool and marks the cell
                // Left.
                StartCoroutine(MoveTheCustomer(customer, startPos, endPos,
                    x =>
                    {
                        DeleteTheCustomer(x);
                        CustomerWalkedOut();
                    }));

                // Runs right after the walk starts, not after it ends: the prefab index is
                // released and the customer field cleared at once, while the walk keeps its own
                // GameObject parameter.
                ResetAfterTheWalk();
            }
            else
            {
                Debug.Log("Unknown customer state - " + customerState);
            }
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// WEST-facing customers enter from the east area; every other direction enters from the west
    /// area.
    /// </summary>
    private int GetCustomerEnterIndex(Customer.Direction direction)
    {
        return direction == Customer.Direction.WEST ? GetCustomerIndex(Customer.Direction.EAST) : GetCustomerIndex(Customer.Direction.WEST);
    }

    /// <summary>
    /// Customers leave toward the side they face.
    /// </summary>
    private int GetCustomerExitIndex(Customer.Direction direction)
    {
        return GetCustomerIndex(direction);
    }

    private int GetCustomerIndex(Customer.Direction direction)
    {
        // Only the first two creation areas are compared, and the one with the smaller x is west.
        // Example: area 0 at x=-5 and area 1 at x=5 give west 0 and east 1; swapping their
        // positions swaps the indexes.
        int westIndex = GamePlayController.Instance.CustomerCreationAreas[0].transform.position.x < GamePlayController.Instance.CustomerCreationAreas[1].transform.position.x ? 0 : 1;
        int eastIndex = GamePlayController.Instance.CustomerCreationAreas[0].transform.position.x < GamePlayController.Instance.CustomerCreationAreas[1].transform.position.x ? 1 : 0;
        return  direction == Customer.Direction.WEST ? westIndex : eastIndex;
    }

    /// <summary>
    /// Called when the customer left the scene.
    /// Sets the cell available unless the tip cell is still active
    /// </summary>
    private void CustomerWalkedOut()
    {
        // Reached from the leaving walk's callback; while the tip cell is still active, the cell
        // stays Left until ChangeCellAvailabilityFromTip frees it.
        customerState = StateOfTheCustomer.Left;
        
        // Wait till the tip cell is collected if it is active, otherwise make the cell available
        if(tipCell.IsActive == false)
        {
            ChangeCellAvailability(true);
        }
    }

    /// <summary>
    /// Deletes the customer when it left.
    /// </summary>
    public void DeleteTheCustomer(GameObject customer)
    {
        // Returned to the pool when Despawn reports success, otherwise destroyed outright.
        if (MF_AutoPool.Despawn(customer) == false)
        {
            Destroy(customer);
        }
    }
    
    /// <summary>
    /// Basic waiting enumerator without customer movement
    /// </summary>
    protected virtual IEnumerator StartWaitingEnum()
    {
        // Shows the current time at once, including when resuming mid-countdown.
        if (timeBar != null)
            timeBar.SetTime(waitingTimeLeft, customerWaitingTime);

        // The countdown waits while a tutorial is active; this check runs only before the first
        // phase, so a tutorial that starts later does not pause it.
        while (GamePlayController.Instance.TutorialManager.IsTutorialActive == true)
        {
            yield return new WaitForSeconds(0.1f);
        }
        
        // Three phases in 0.1-second steps: above half (20 of 40), above a quarter (10) and above
        // zero, with mood 1 and mood 2 set between them. A countdown resumed at 15 skips the first
        // loop but still sets mood 1 before the second.
        while (waitingTimeLeft > customerWaitingTime * 0.5f)
        {
            yield return new WaitForSeconds(0.1f);
            waitingTimeLeft -= 0.1f;
            if (timeBar != null)
                timeBar.SetTime(waitingTimeLeft, customerWaitingTime);
        }
        
        if (customer != null)
            customer.GetComponent<Customer>().ActivateTheMood(1);
        
        while (waitingTimeLeft > customerWaitingTime * 0.25f)
        {
            yield return new WaitForSeconds(0.1f);
            waitingTimeLeft -= 0.1f;
            if (timeBar != null)
                timeBar.SetTime(waitingTimeLeft, customerWaitingTime);
        }

        if (customer != null)
            customer.GetComponent<Customer>().ActivateTheMood(2);
        
        while (waitingTimeLeft > 0)
        {
            yield return new WaitForSeconds(0.1f);
            if (timeBar != null)
                timeBar.SetTime(waitingTimeLeft, customerWaitingTime);
            waitingTimeLeft -= 0.1f;
        }

        // Running out of patience leads into the same leave flow as a completed order.
        WalkCustomerOutOfTheScene();
    }

    /// <summary>
    /// Moves the customer out of the scene after a while
    /// </summary>
    public void WalkCustomerOutOfTheScene()
    {
        // If the customer received any order, gives the tip
        if (tipCell.InGameEarnings > 0)
        {
            GiveTheTip();
            // Make the order box invisble so that the tip cell can occur unexpectedly
            orderBox.parent.gameObject.SetActive(false);
        }

        // The tip and the leave sound both read waitingTimeLeft, so they must run before
        // ResetBeforeTheWalk sets it back to -1.
        PlayCustomerLeaveSound();
        ResetBeforeTheWalk();

        if (customer != null)
        {
            // With the state Leaving, StartWaiting runs the walk out; without a customer the state
            // is left unchanged.
            customerState = StateOfTheCustomer.Leaving;
            StartWaiting();
        }
    }

    /// <summary>
    /// If customer leaves offended, plays sad wwise, else plays happy wwise
    /// </summary>
    private void PlayCustomerLeaveSound()
    {
        if (customer != null)
        {
            SoundManagerWwise.Instance.SwitchTheGender(customer.GetComponent<Customer>().customerType.ToString());
        }

        // Reaction by remaining patience: above 20 of 40 gives status 0, above 10 gives status 1,
        // otherwise status 2. Example: leaving with 12 left gives status 1.
        if (waitingTimeLeft > customerWaitingTime * 0.5f)
        {
            SoundManagerWwise.Instance.SwitchTheStatus(0);
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.play_human_reaction);
        }
        else if (waitingTimeLeft > customerWaitingTime * 0.25f)
        {
            SoundManagerWwise.Instance.SwitchTheStatus(1);
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.play_human_reaction);
        }
        else
        {
            SoundManagerWwise.Instance.SwitchTheStatus(2);
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.play_human_reaction);
        }
    }

    /// <summary>
    /// Removes all the children of the cell including dragAndDrop
    /// </summary>
    private void RemoveCellElements()
    {
        // Removes only the entries still in the list; PlaceItem has already removed served entries
        // and taken them out of it.
        if (expectedItems != null)
        {
            for (int i = 0; i < expectedItems.Count; i++)
            {
                expectedItems[i].RemoveTheItem();
            }
        }
    }

    /// <summary>
    /// Creates the expected items to pre-defined orderBox
    /// </summary>
    private void CreateItemsInOrderBox(CustomerData customerData)
    {
        orderBox.parent.gameObject.SetActive(true);
        
        GamePlayController.Instance.ChangeCustomerCount();
        List<ItemData> itemData = customerData.AcceptedItems;
        SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.order_food);
        // Each item is built by its own coroutine after a frame, so the new expectedItems stays
        // empty for that frame and fills in afterwards.
        RemoveCellElements();
        expectedItems = new List<DragAndDropItem>(itemData.Count);
        
        for (int i = 0; i < itemData.Count; i++)
        {
            // Entries with no food types are skipped and add nothing to the order.
            if (itemData[i].NewItemTypesEnum != null && itemData[i].NewItemTypesEnum.Count > 0)
                StartCoroutine(InstantiateTheItem(itemData[i].NewItemTypesEnum, orderBox));
        }
        
        // Clearing the flag stops a later arrival from rebuilding the same order.
        isCurrentDataTransferred = false;
    }

    /// <summary>
    /// Runs the IEnumerator overload to completion, discarding its animation enumerator, then
    /// passes the moved GameObject to the action. A lambda that assigns x to an IEnumerator, as in
    /// the entrance walk, binds to that other overload instead.
    /// </summary>
    public IEnumerator MoveTheCustomer(GameObject instantiatedObject, Vector3 creationPosition, Vector3 customerCellPosition, System.Action<GameObject> action)
    {
        IEnumerator tempEnum;
        yield return StartCoroutine(MoveTheCustomer(instantiatedObject, creationPosition, customerCellPosition, x => { tempEnum = x; }));
        action.Invoke(instantiatedObject);
    }
    
    /// <summary>
    /// Moves the customer using 2 variables, start position and the end position
    /// </summary>
    public IEnumerator MoveTheCustomer(GameObject instantiatedObject, Vector3 creationPosition, Vector3 customerCellPosition, System.Action<IEnumerator> action)
    {
        Transform instantiatedObjectSprites = instantiatedObject.GetComponent<Customer>().CustomerSpritesTransform;
        
        Vector3 screenPointOfCreation = Camera.main.WorldToScreenPoint(creationPosition);
        Vector3 screenPointOfCustomer = Camera.main.WorldToScreenPoint(customerCellPosition);
        
        // Speed depends only on horizontal screen distance: one jump per tenth of the screen width
        // and one second per fifth, both rounded up. Example: a 450-pixel move on a 1000-pixel
        // screen gives stepCount ceil(4.5)=5 and stepTime ceil(2.25)=3 seconds. A zero distance
        // makes both 0, so neither the move loop nor the jump loop runs.
        int stepCount = (int) Mathf.Ceil(Mathf.Abs(screenPointOfCustomer.x - screenPointOfCreation.x) /
                                         (0.1f * Screen.width));
        int stepTime = (int) Mathf.Ceil(Mathf.Abs(screenPointOfCustomer.x - screenPointOfCreation.x) /
                                        (0.2f * Screen.width));
        
        IEnumerator tempEnumInstance = StartAnimationOfTheCustomerSprites(stepCount, stepTime, 10, instantiatedObjectSprites);
        // The animation enumerator is handed to the caller before it starts, so the caller can
        // stop it.
        action.Invoke(tempEnumInstance);
        StartCoroutine(tempEnumInstance);
        
        float elapsedTime = 0;

        // The Lerp fraction grows with elapsed seconds over stepTime; the last frame leaves the
        // object just short of customerCellPosition.
        while (elapsedTime < stepTime)
        {
            instantiatedObject.transform.position = Vector3.Lerp(creationPosition, customerCellPosition, (elapsedTime / stepTime));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Manages the jumping process for the customer
    /// </summary>
    private IEnumerator StartAnimationOfTheCustomerSprites(int stepCount, float time, float jumpAmount, Transform instantiatedObjectSprites)
    {
        Vector3 startValue = instantiatedObjectSprites.localPosition;
        
        float elapsedTime = 0;
        int value = 0;
        // Each jump is four quarters of length interval: up from rest, back down, below rest, back
        // up. Example: time 3 and stepCount 5 give an interval of 0.15 seconds, or 20 quarters in
        // all.
        float interval = time/(stepCount*4);

        Vector3 localPositionStart = startValue;
        Vector3 localPositionEnd = startValue;
        localPositionEnd.y += jumpAmount;
        
        while (elapsedTime < time)
        {
            // value advances at most one quarter per frame; if a frame is longer than interval,
            // the fraction exceeds 1 and Vector3.Lerp clamps it to the quarter's end point.
            if (elapsedTime > (value + 1) * interval)
            {
                value += 1;
                
                // A remainder of 0 repeats the upward quarter that the initial start and end
                // values already describe.
                if (value % 4 == 0)
                {
                    localPositionStart = startValue;
                    localPositionEnd = startValue;
                    localPositionEnd.y += jumpAmount;
                }

                if (value % 4 == 1)
                {
                    localPositionStart = startValue;
                    localPositionStart.y += jumpAmount;
                    localPositionEnd = startValue;
                }
                if (value % 4 == 2)
                {
                    localPositionStart = startValue;
                    localPositionEnd = startValue;
                    localPositionEnd.y -= jumpAmount;
                }
                if (value % 4 == 3)
                {
                    localPositionStart = startValue;
                    localPositionStart.y -= jumpAmount;
                    localPositionEnd = startValue;
                }
            }
            
            instantiatedObjectSprites.localPosition = Vector3.Lerp(localPositionStart, localPositionEnd, (elapsedTime - value * interval) / interval);
            elapsedTime += Time.deltaTime;
            
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Creates the given item in the given parent of dragAndDropItem game object
    /// </summary>
    private IEnumerator InstantiateTheItem(List<FoodTypeData> itemTypeIds, Transform parentTransform)
    {
        // The first food type is the main order item; further types are used only when that item
        // contains a PlateCell.
        GameObject firstObject = GamePlayController.Instance.SpawnNewItem(itemTypeIds[0]);
        // Wait for a frame so that the spawned object can assign itself
        yield return new WaitForEndOfFrame();

        // Checked after the frame wait; a null first object ends the coroutine without adding an
        // entry, so the order has one item fewer.
        if (firstObject == null)
        {
            Debug.LogError("Order cannot be created. Created item ( " + itemTypeIds[0] + " ) does not have pool");
            yield break;
        }
        
        DragAndDropItem firstDragAndDropItem = firstObject.GetComponentInChildren<DragAndDropItem>();
        firstDragAndDropItem.CreatedInCustomerOrderJobs();
        ArrangeTransformSettings(firstObject.transform, parentTransform);
        firstDragAndDropItem.SetScaleToCustomerRatio();
        
        // Added a frame after the order starts, so PlaceItem cannot match this entry before then.
        expectedItems.Add(firstDragAndDropItem);

        PlateCell plateCell = firstObject.GetComponentInChildren<PlateCell>();
        
        if (plateCell != null)
        {
            plateCell.LocationHolderManager.RecreateAcceptedTypeIDsOnCustomer();
            for (int i = 1; i < itemTypeIds.Count; i++)
            {
                // Sets the items on the plate if the order can contain
                int id = 0;
                // Types missing from LevelBasedUpgradeMap keep id 0 and pass the level check; a
                // mapped type passes only up to one level past LastPlayedLevelID, and the plate
                // must also have a holder for it. Example: LastPlayedLevelID 2 admits itemValue 0
                // to 3 and skips 4.
                GamePlayController.Instance.DataManager.LevelBasedUpgradeMap.TryGetValue(itemTypeIds[i], out LevelBasedInfoItem levelBasedInfoItem);
                if (levelBasedInfoItem != null)
                {
                    id = levelBasedInfoItem.itemValue;
                }

                if (id >= 0 && id <= GamePlayController.Instance.LastPlayedLevelID+1 &&
                    plateCell.LocationHolderManager.GetLocationHolderForFoodType(itemTypeIds[i]) != null)
                {
                    GameObject customerItem = GamePlayController.Instance.SpawnNewItem(itemTypeIds[i]);
                    
                    if (customerItem != null)
                    {
                        DragAndDropItem plateDraggableItem = customerItem.GetComponentInChildren<DragAndDropItem>();
                        plateCell.PlaceTheItem(plateDraggableItem, false);
                    }
                    else
                    {
                        Debug.Log("Order created without this type. Created item ( " + itemTypeIds[i] + " ) does not have pool");
                    }
                }
            }
            // When the plate hides its contents, the order box shows only the plate, although the
            // items are still placed on it.
            if (plateCell.ShowItemsOnCustomer == false)
            {
                plateCell.HidePlacedItems();
            }
            plateCell.MakeRaycast(false);
        }
        firstDragAndDropItem.MakeRaycast(false);
    }

    /// <summary>
    /// Compares the orders, if success, returns true; if not returns false.
    /// </summary>
    private bool CompareOrders(List<FoodTypeData> itemTypeIds, DragAndDropItem dragAndDropItem)
    {
        if (itemTypeIds != null && itemTypeIds.Count > 0 && itemTypeIds[0] == dragAndDropItem.CurrentTypeID)
        {
            PlateCell plateCell = dragAndDropItem.RootTransform.GetComponentInChildren<PlateCell>();
            
            // If there is more than 1 item in the list or plate cell is active
            if (itemTypeIds.Count > 1 && plateCell != null)
            {
                for (int i = 0; i < plateCell.placedItems.Count; i++)
                {
                    if (!itemTypeIds.Contains(plateCell.placedItems[i].CurrentTypeID))
                    {
                        return false;
                    }
                }

                return true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Enlarges by 10% the first order entry equal to the item being dragged and records it in
    /// scaledItem; nothing happens when no entry matches.
    /// </summary>
    protected override void OnPointerEnterScaleJobs()
    {
        // Scale up the orderBox
        if (expectedItems != null && expectedItems.Count > 0)
            for (int i = 0; i < expectedItems.Count; i++)
            {
                if (expectedItems[i].Equals(DragAndDropItem.draggedItem))
                {
                    scaledItem = expectedItems[i];
                    scaledItem.MultiplyScale(1.1f);
                    break;
                }
            }
    }

    /// <summary>
    /// Accepts a drop only when an order entry equals the dragged item: the entry leaves the order,
    /// its price or plate total goes to the tip cell's earnings, patience grows, and the tutorial
    /// and achievements are updated. Serving the last entry sends the customer out; otherwise the
    /// countdown restarts. Returns false when nothing matches or a guard fails, including a null
    /// DragAndDropItem.attachedCell.
    /// </summary>
    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (DragAndDropItem.attachedCell != null && draggedItem != null && expectedItems != null && expectedItems.Count > 0)
        {
            // Check if the dragged item is available in list
            for (int i = 0; i < expectedItems.Count; i++)
            {
                if (expectedItems[i].Equals(draggedItem))
                {
                    // The method returns right after RemoveAt, so the loop never continues over
                    // shifted indexes.
                    expectedItems[i].RemoveTheItem();
                    expectedItems.RemoveAt(i);
                    
                    PlateCell plateCell = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
                    
                    // If the item is plate calculates the in game earnings by summing all the dragged item is available in list
                    if (plateCell != null)
                    {
                        // Earnings add up per customer; WalkCustomerOutOfTheScene gives a tip only
                        // when they are above zero.
                        tipCell.InGameEarnings += plateCell.GetTotalPriceOfThePlate();
                    }
                    else
                    {
                        tipCell.InGameEarnings += draggedItem.PriceOfTheItem;
                    }

                    IncreaseCustomerWaitingTime();
                    
                    // Update the tutorial state with the dropped item
                    GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemDropped, draggedItem.RootTransform.gameObject, rootTransform.gameObject);
                    
                    PlateCell tryPlateCell = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
                    AchievementManager achievementManager = FindObjectOfType<AchievementManager>();
                    // Adds one achievement count for the served main item and one more for each
                    // item on its plate, keyed by "serve_" plus the food type.
                    achievementManager.UpdateAchievements(new Dictionary<string, int> { { "serve_" + draggedItem.CurrentTypeID , 1 } });
                    
                    if (tryPlateCell != null)
                    {
                        foreach (var placedItem in tryPlateCell.placedItems)
                        {
                            achievementManager.UpdateAchievements(new Dictionary<string, int> { { "serve_" + placedItem.CurrentTypeID , 1 } });
                        }
                    }
                    
                    // If all the orders are completed the customer walks out
                    if (expectedItems.Count <= 0)
                    {
                        if (enumInstance != null)
                            StopCoroutine(enumInstance);
                        
                        if (secondEnumInstance != null)
                            StopCoroutine(secondEnumInstance);
                        
                        // Completed an order
                        GamePlayController.Instance.CustomersServed += 1;
                        WalkCustomerOutOfTheScene();
                    }
                    else
                    {
                        // Replaces the running countdown so it continues from the raised
                        // waitingTimeLeft.
                        StartWaiting();
                    }

                    // The dragged item is consumed only after the order has been updated.
                    AcceptTheDraggedItem(draggedItem);
                    return true;
                }
            }
        }
        else
        {
            Debug.Log("CellType is unlimitedsource or, Dragged item or customerdata-itemdata is null");
        }

        return false;
    }

    /// <summary>
    /// Gives a portion of in-game earnings as a tip
    /// </summary>
    private void GiveTheTip()
    {
        // Argument chosen by remaining patience: above 30 of 40 gives 2, above 20 gives 1,
        // otherwise 0. Example: serving the order with 25 left gives 1.
        if (waitingTimeLeft > customerWaitingTime * 0.75f)
        {
            tipCell.SetPriceAndActivate(2);
        }
        else if (waitingTimeLeft > customerWaitingTime * 0.5f)
        {
            tipCell.SetPriceAndActivate(1);
        }
        else
        {
            tipCell.SetPriceAndActivate(0);
        }
    }

    private void IncreaseCustomerWaitingTime()
    {
        // Each served item adds a quarter of full patience (10), capped at 40, and raises the mood
        // to match. Example: 15 becomes 25, above half, so mood 0; 5 becomes 15, so mood 1; a
        // result of 10 or less sets no mood.
        waitingTimeLeft += customerWaitingTime * 0.25f;
        if(waitingTimeLeft > customerWaitingTime)
            waitingTimeLeft = customerWaitingTime;

        if (customer != null)
        {
            if (waitingTimeLeft > customerWaitingTime * 0.5f)
            {
                customer.GetComponent<Customer>().ActivateTheMood(0);
            }
            else if (waitingTimeLeft > customerWaitingTime * 0.25f)
            {
                customer.GetComponent<Customer>().ActivateTheMood(1);
            }
        }
    }

    private void AcceptTheDraggedItem(DragAndDropItem draggedItem)
    {
        DragAndDropItem.isDropped = true;
        draggedItem.EndDragJob();
        draggedItem.RemoveTheItem();
    }

    public bool IsCellAvailable()
    {
        // Only ReadyToCreate counts as free; a cell in Left that is waiting for its tip is not
        // available.
        return customerState == StateOfTheCustomer.ReadyToCreate;
    }

    /// <summary>
    /// For this cell's slot type, raycasts are enabled and the cell is registered with the tutorial
    /// only while a waiting customer expects the given food type or a customer is arriving;
    /// otherwise they are disabled. For other slot types, raycasts take the inverse of condition.
    /// </summary>
    public override void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        // Makes the foodtype draggable by spawning new ones
        if (this.slotType == slotType)
        {
            // start tutorial
            if (customerState == StateOfTheCustomer.Waiting)
            {
                foreach (var expectedItem in expectedItems)
                {
                    if (expectedItem.initialFoodTypeID == foodType)
                    {
                        MakeRaycast(true);
                        GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(rootTransform.gameObject);
                        return;
                    }
                }
            }
            else if (customerState == StateOfTheCustomer.Entrance)
            {
                MakeRaycast(true);
                GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(rootTransform.gameObject);
                return;
            }
            MakeRaycast(false);
        }
        // in case if one of the onboarding steps includes the activating/disabling another type of prefab.
        else
        {
            MakeRaycast(!condition);
        }
    }

    public List<DragAndDropItem> GetExpectedItems()
    {
        // Returns the live list, not a copy; CreateItemsInOrderBox replaces it for each order, so
        // a reference kept across orders goes stale.
        return expectedItems;
    }
}
