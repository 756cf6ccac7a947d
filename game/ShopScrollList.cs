using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Fills a scroll panel from pooled buttons for one shop tab, picked by shopType.
/// </summary>
public class ShopScrollList : MonoBehaviour
{

    public Transform contentPanel; //We use this to set the parent of our buttons to the content panel
    public SimpleObjectPool buttonObjectPool; //This is the pool we use to grab our buttons
    public ShopType shopType;

    private List<Building> itemList; //This is our item List

    void Start()
    {
       
        RefreshDisplay();
    }

    

    //Fills our list with items in the itemList by Instantiating some buttons and applying the correct data from the itemList
    public void RefreshDisplay()
    {
        // The notification list is not cleared, so each refresh adds to what is already there.
        if (shopType != ShopType.notification) {
            RemoveButtons();
        }
        
        switch (shopType)
        {
            case ShopType.Abilities:
                AddAbilityButtons();
                break;
            case ShopType.Buildings:
                AddBuildingButtons();
                break;
            case ShopType.Cards1:
                AddCardButtons();
                break;
            case ShopType.Cards2:
                AddCardButtons();
                break;
            case ShopType.notification:
                AddNotifications();
                break;
            
        }
    }

    void Update()
    {


    }


    void AddAbilityButtons()
    {
        for (int i = 0; i < GameManager.Instance.abilities.Count; ++i)
        {
            Ability abilitysource = GameManager.Instance.abilities[i];
            GameObject newButton = buttonObjectPool.GetObject(0); //We use the Object pool to get the button we need
            // The pool may hand back a button of another kind; wrong ones are destroyed until the
            // expected prefab clone turns up, which relies on the pool being able to supply one.
            while (newButton.name != "Ability(Clone)")
            {
                Destroy(newButton);
                newButton = buttonObjectPool.GetObject(0);
            }
            newButton.transform.SetParent(contentPanel, false); //We add this line before setting the item data because our setup function uses values set in Awake so we need to call this first so awake is called
            AbilityButton button = newButton.GetComponent<AbilityButton>();
            button.Setup(abilitysource);
            // Stops after the tenth ability, so at most 10 are shown.
            if (i == 9)
            {
                break;
            }
        }
    }
    void AddBuildingButtons()
    {
        for (int i = 0; i < GameManager.Instance.buildings.Count; ++i)
        {
            Building buildingSource = GameManager.Instance.buildings[i];
            GameObject newButton = buttonObjectPool.GetObject(1); //We use the Object pool to get the button we need
            while (newButton.name != "Building(Clone)")
            {
                Destroy(newButton);
                newButton = buttonObjectPool.GetObject(1);
            }
            newButton.transform.SetParent(contentPanel, false); //We add this line before setting the item data because our setup function uses values set in Awake so we need to call this first so awake is called
            BuildingButton button = newButton.GetComponent<BuildingButton>();
            button.Setup(buildingSource);
        }
    }
    void AddCardButtons()
    {
        //show all cards
        if (shopType == ShopType.Cards2)
        {
            for (int i = 0; i < GameManager.Instance.cardsSource.Count; ++i)
            {
                Card cardSource = GameManager.Instance.cardsSource[i];
                GameObject newButton = buttonObjectPool.GetObject(2); //We use the Object pool to get the button we need
                while (newButton.name != "Card(Clone)")
                {
                    Destroy(newButton);
                    newButton = buttonObjectPool.GetObject(2);
                }
                newButton.transform.SetParent(contentPanel, false); //We add this line before setting the item data because our setup function uses values set in Awake so we need to call this first so awake is called
                CardButton button = newButton.GetComponent<CardButton>();
                button.Setup(cardSource);
            }
        }
        //show cards that are bought
        else{
            for (int i = 0; i < GameManager.Instance.cardsSource.Count; ++i)
            {
                if (GameManager.Instance.cardsSource[i].level > 0) { 
                    Card cardSource = GameManager.Instance.cardsSource[i];
                    GameObject newButton = buttonObjectPool.GetObject(2); //We use the Object pool to get the button we need
                    while (newButton.name != "Card(Clone)")
                    {
                        Destroy(newButton);
                        newButton = buttonObjectPool.GetObject(2);
                    }
                    newButton.transform.SetParent(contentPanel, false); //We add this line before setting the item data because our setup function uses values set in Awake so we need to call this first so awake is called
                    CardButton button = newButton.GetComponent<CardButton>();
                    button.Setup(cardSource);
                }
            }
        }
    }
    void AddNotifications()
    {
        string notificationSource = GameManager.Instance.notification;
        // An empty notification string adds no button.
        if (notificationSource != string.Empty) { 
            GameObject newButton = buttonObjectPool.GetObject(3); //We use the Object pool to get the button we need
            while (newButton.name != "Notification(Clone)")
            {
                Destroy(newButton);
                newButton = buttonObjectPool.GetObject(3);
            }
            newButton.transform.SetParent(contentPanel, false); //We add this line before setting the item data because our setup function uses values set in Awake so we need to call this first so awake is called
            Notification notification = newButton.GetComponent<Notification>();
            notification.Setup(notificationSource);
        }
    }
    //Much like Instantiate and Destroy. GetObject and ReturnObject from our pool. We do not use those two native functions. Remove all the buttons we have made so far and return them to the pool using the ReturnObject method in the pool
    void RemoveButtons()
    {
        // Relies on ReturnObject moving the child out of contentPanel; otherwise this loop never
        // ends.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            buttonObjectPool.ReturnObject(toRemove);
        }
    }

    //Add an item directly to the list
    void AddItem(Building itemToAdd, ShopScrollList shopList)
    {
        shopList.itemList.Add(itemToAdd);
    }

    //Remove an item directly from the list
    void RemoveItem(Building itemToRemove, ShopScrollList shopList)
    {
        // Goes backwards so RemoveAt does not skip entries and every duplicate is removed.
        for (int i = shopList.itemList.Count - 1; i >= 0; i--)
        {
            if (shopList.itemList[i] == itemToRemove)
            {
                shopList.itemList.RemoveAt(i);
            }
        }
    }
}
