/*
 * Decodes server messages for the house, farm and stable screens, plus some social and profile
 * messages, and hands the decoded values to HouseScr, StableManager, popups and other screens.
 * Command 0 carries a nested sub-command in its first byte: trees, outside items, inside items,
 * store and stable. Every other command is decoded directly. Each branch reads fields from
 * msg.reader() strictly in sequence, so the read order must match the server's layout exactly.
 * Trailing fields that are optional are read only when available() reports bytes left. Any
 * exception is logged and the rest of the message is dropped.
 */
using System;
using UnityEngine;

/// <summary>
/// Stateless dispatcher implementing IMiniGameMsgHandler; all decoded state lands in static fields
/// or other singletons, not in this object.
/// </summary>
public class FarmMessageHandle : IMiniGameMsgHandler
{
	/// <summary>
	/// Shared instance created on demand by gI(); other code may assign it directly because it is
	/// public.
	/// </summary>
	public static FarmMessageHandle me;

	public FarmMessageHandle()
	{
	}

	/// <summary>
	/// Returns the shared handler, constructing it on the first call; later calls reuse it as long
	/// as me stays non-null.
	/// </summary>
	public static FarmMessageHandle gI()
	{
		if (me == null)
		{
			me = new FarmMessageHandle();
		}
		return me;
	}

	/// <summary>
	/// Dispatches one message by msg.command, reading its payload field by field and calling the
	/// matching screen or manager; errors are caught at the bottom so one bad message never
	/// propagates out.
	/// </summary>
	public void onMessage(Message msg)
	{
		try
		{
			if (msg.command == 0)
			{
				// For command 0 the real sub-command is the first payload byte; it overwrites
				// msg.command so the switch below and any later reader of msg see the sub-command
				// instead of 0.
				sbyte subCmd = msg.reader().readByte();
				msg.command = subCmd;
				switch (msg.command)
				{
				case -54:
				{
					Out.Log("ON SEND_PING");
					break;
				}
				case 3:
				{
					// Tree messages have a second-level selector; values other than 1, 2, 3, 5, 6
					// and 7 read nothing further and are ignored.
					sbyte treeCmd = msg.reader().readByte();
					Out.Log("ON TREE_MSG " + treeCmd);
					if (treeCmd == 1)
					{
						sbyte idcell = msg.reader().readByte();
						sbyte idTree = msg.reader().readByte();
						// The growth value defaults to 1 when the server omits the trailing byte,
						// e.g. a 2-byte body plants with value 1.
						sbyte value = 1;
						if (msg.reader().available() > 0)
						{
							value = msg.reader().readByte();
						}
						HouseScr.gI().onPlantTree(idcell, idTree, value);
					}
					else if (treeCmd == 2)
					{
						sbyte idCell = msg.reader().readByte();
						// Harvest coordinates stay -1 when the optional pair of shorts is absent,
						// so onHarvestTree can tell "no position" from a real one.
						short x = -1;
						short y = -1;
						if (msg.reader().available() > 0)
						{
							x = msg.reader().readShort();
							y = msg.reader().readShort();
						}
						HouseScr.gI().onHarvestTree(idCell, x, y);
					}
					else if (treeCmd == 3)
					{
						sbyte idCell = msg.reader().readByte();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						HouseScr.gI().onMoveTree(idCell, x, y, direction);
					}
					else if (treeCmd == 5)
					{
						CellFarm cellFarm = new CellFarm();
						cellFarm.x = msg.reader().readShort();
						cellFarm.y = msg.reader().readShort();
						cellFarm.direction = msg.reader().readShort();
						cellFarm.ID = msg.reader().readByte();
						// Two ints follow the cell: the first is the price passed to
						// onBuyCellFarm, the second replaces the shop's stored cell price.
						int priceCellFarm = msg.reader().readInt();
						HouseShopScr.priceCellFarm = msg.reader().readInt();
						// This local captures the price type as it was before this message; the
						// optional byte below updates the static field, but onBuyCellFarm still
						// receives the earlier value.
						sbyte priceCellFarmType = HouseShopScr.priceCellFarmType;
						if (msg.reader().available() > 0)
						{
							HouseShopScr.priceCellFarmType = msg.reader().readByte();
						}
						HouseScr.gI().onBuyCellFarm(cellFarm, priceCellFarm, priceCellFarmType);
						Out.Log(string.Concat(new object[]
						{
							"priceCellFarm ",
							HouseShopScr.priceCellFarm,
							" type ",
							HouseShopScr.priceCellFarmType
						}));
					}
					else if (treeCmd == 6)
					{
						// Each record is a cell id and a buffer type.
						int cellCount = msg.reader().readByte();
						Out.Log("ON status heal tree: " + cellCount);
						int i = 0;
						while (i < cellCount)
						{
							// Both bytes are read before the lookup even when no cell matches,
							// keeping the reader aligned for the next record.
							sbyte idCell = msg.reader().readByte();
							sbyte bufferType = msg.reader().readByte();
							CellFarm tree = HouseScr.gI().getTree(idCell);
							if (tree != null)
							{
								tree.changeStatusHeal(bufferType);
							}
							i++;
						}
					}
					else if (treeCmd == 7)
					{
						// mode, cell id, time and next item are always read; mode 1 adds a text
						// field and opens a request popup instead of updating the tree; other
						// modes consume the fields and do nothing.
						sbyte mode = msg.reader().readByte();
						sbyte idCell = msg.reader().readByte();
						int time = msg.reader().readInt();
						sbyte itemNext = msg.reader().readByte();
						if (mode == 0)
						{
							HouseScr.gI().onPlusTree(idCell, time, itemNext);
						}
						else if (mode == 1)
						{
							string timeSring = msg.reader().readUTF();
							global::InfoPopup.startRequestHealBuffTree(idCell, timeSring);
						}
					}
					break;
				}
				case 4:
				{
					// Outside-item sub-command: 1 places a bought item owned by the current house
					// owner with an empty owner name, 2 sells, 3 moves, 4 places an item with an
					// explicit owner id and name.
					sbyte itemCmd = msg.reader().readByte();
					if (itemCmd == 1)
					{
						short idItem = msg.reader().readShort();
						short idInfo = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						HouseScr.gI().onBuyItem(idItem, idInfo, x, y, direction, HouseItemInfo.KIND_OUTSIDE, HouseScr.gI().HouseOnwer, string.Empty);
					}
					else if (itemCmd == 2)
					{
						short id = msg.reader().readShort();
						int indexMenuSelect = msg.reader().readInt();
						HouseScr.gI().onSellItem(id, indexMenuSelect);
					}
					else if (itemCmd == 3)
					{
						short idItem = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						HouseScr.gI().onMoveItem(idItem, x, y, direction);
					}
					else if (itemCmd == 4)
					{
						short idItem = msg.reader().readShort();
						short idInfo = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						int ownerId = msg.reader().readInt();
						string ownerName = msg.reader().readUTF();
						HouseScr.gI().onBuyItem(idItem, idInfo, x, y, direction, HouseItemInfo.KIND_OUTSIDE, ownerId, ownerName);
					}
					break;
				}
				case 6:
				{
					// Same layout as the outside branch above, but items are tagged KIND_INSIDE,
					// and sub-command 5 applies a wall or floor purchase for the current house
					// owner.
					sbyte itemCmd = msg.reader().readByte();
					if (itemCmd == 1)
					{
						short idItem = msg.reader().readShort();
						short idInfo = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						HouseScr.gI().onBuyItem(idItem, idInfo, x, y, direction, HouseItemInfo.KIND_INSIDE, HouseScr.gI().HouseOnwer, string.Empty);
					}
					else if (itemCmd == 2)
					{
						short id = msg.reader().readShort();
						int indexMenuSelect = msg.reader().readInt();
						HouseScr.gI().onSellItem(id, indexMenuSelect);
					}
					else if (itemCmd == 3)
					{
						short idItem = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						HouseScr.gI().onMoveItem(idItem, x, y, direction);
					}
					else if (itemCmd == 4)
					{
						short idItem = msg.reader().readShort();
						short idInfo = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = msg.reader().readShort();
						int ownerId = msg.reader().readInt();
						string ownerName = msg.reader().readUTF();
						HouseScr.gI().onBuyItem(idItem, idInfo, x, y, direction, HouseItemInfo.KIND_INSIDE, ownerId, ownerName);
					}
					else if (itemCmd == 5)
					{
						short idw = msg.reader().readShort();
						sbyte type = msg.reader().readByte();
						HouseScr.gI().onBuyWallFloor(idw, type, HouseScr.gI().HouseOnwer, string.Empty);
					}
					break;
				}
				case 5:
				{
					// Store sub-commands: 1 product list, 2 outside trees and items, 3 sold
					// products, 4 put into store, 5 take out of store, 6 capacity upgrade, 7
					// outside space counts.
					sbyte storeCmd = msg.reader().readByte();
					if (storeCmd == 1)
					{
						short productCount = msg.reader().readShort();
						MyVector products = new MyVector();
						for (int j = 0; j < productCount; j++)
						{
							// Each product gets its display fields from GameData; an unknown id
							// still goes into the list with only its id and count set.
							ProductItem productItem = new ProductItem();
							productItem.IDProduct = msg.reader().readShort();
							productItem.countProduct = msg.reader().readInt();
							ProductInfo productInfo = GameData.getProductInfo(productItem.IDProduct);
							if (productInfo != null)
							{
								productItem.name = productInfo.name;
								productItem.IDIcon = productInfo.IDIcon;
								productItem.price = productInfo.price;
								productItem.Tab = productInfo.Tab;
							}
							products.addElement(productItem);
						}
						// Three totals follow the list and are read only after every product
						// record.
						int totalProduct = msg.reader().readInt();
						int emptyCapacity = msg.reader().readInt();
						short subCapacity = msg.reader().readShort();
						HouseScr.gI().onStoreProductList(products, totalProduct, emptyCapacity, subCapacity);
					}
					else if (storeCmd == 2)
					{
						sbyte treeCount = msg.reader().readByte();
						Out.printLine("sizeCellTree store " + treeCount);
						MyVector trees = new MyVector();
						for (short i = 0; i < treeCount; i += 1)
						{
							// Stored trees carry only an id here; no position or tree data is sent
							// in this list.
							CellFarm cellFarm = new CellFarm();
							cellFarm.ID = msg.reader().readByte();
							trees.addElement(cellFarm);
						}
						short itemCount = msg.reader().readShort();
						Out.printLine("sizeItem store outside " + itemCount);
						MyVector items = new MyVector();
						for (short i = 0; i < itemCount; i += 1)
						{
							HouseItem houseItem = new HouseItem();
							houseItem.ID = msg.reader().readShort();
							houseItem.IDInfo = msg.reader().readShort();
							houseItem.KindInOut = HouseItemInfo.KIND_OUTSIDE;
							// Item details come from the outside catalogue; an unmatched IDInfo
							// leaves name, size and price at their defaults but the item is still
							// listed.
							HouseItemInfo houseItemInfo = GameData.getHouseItemInfo(houseItem.IDInfo, HouseItemInfo.KIND_OUTSIDE);
							if (houseItemInfo != null)
							{
								houseItem.name = houseItemInfo.name;
								houseItem.IDModel = houseItemInfo.IDModel;
								houseItem.IDIcon = houseItemInfo.IDIcon;
								houseItem.price = houseItemInfo.price;
								houseItem.price2 = houseItemInfo.price2;
								houseItem.w = houseItemInfo.w;
								houseItem.h = houseItemInfo.h;
								// The direction-dependent size starts equal to the catalogue width
								// and height.
								houseItem.dirW = houseItemInfo.w;
								houseItem.dirH = houseItemInfo.h;
								houseItem.TYPE = houseItemInfo.TYPE;
								houseItem.TAB = houseItemInfo.TAB;
								houseItem.actionInteract = houseItemInfo.action;
							}
							items.addElement(houseItem);
						}
						// The stable food block is optional; when it is absent,
						// StableManager.listStableFood keeps its previous contents instead of
						// being cleared.
						if (msg.reader().available() > 0)
						{
							StableManager.listStableFood.removeAllElements();
							short foodCount = msg.reader().readShort();
							Out.Log("size stableFood store outside " + foodCount);
							for (short i = 0; i < foodCount; i += 1)
							{
								HouseItem food = new HouseItem();
								// A food entry uses the same short as both its ID and its IDInfo,
								// and its price arrives on the wire rather than from a catalogue.
								food.ID = (food.IDInfo = msg.reader().readShort());
								food.price = msg.reader().readShort();
								food.KindInOut = HouseItemInfo.KIND_OUTSIDE;
								food.TAB = HouseItemInfo.STABLE_FOOD;
								HouseItemInfo stableFoodInfo = StableManager.getStableFoodInfo(food.IDInfo);
								if (stableFoodInfo != null)
								{
									food.name = stableFoodInfo.name;
									food.IDIcon = stableFoodInfo.IDIcon;
								}
								StableManager.listStableFood.addElement(food);
							}
						}
						HouseScr.gI().onStoreItemListOutSide(trees, items);
					}
					else if (storeCmd == 3)
					{
						sbyte productCount = msg.reader().readByte();
						MyVector soldProducts = new MyVector();
						for (int k = 0; k < productCount; k++)
						{
							int idProduct = msg.reader().readShort();
							int countSold = msg.reader().readInt();
							// Each sold product is packed into a Vector2 as (product id, count),
							// so both values become floats; for example id 12 sold 30 times
							// becomes (12, 30).
							UnityEngine.Vector2 soldProduct = new UnityEngine.Vector2(idProduct, countSold);
							soldProducts.addElement(soldProduct);
						}
						int ownerId = msg.reader().readInt();
						HouseScr.gI().onSellProduct(soldProducts, ownerId);
					}
					else if (storeCmd == 5)
					{
						// 1 means a farm cell and 2 means an item.
						sbyte treeOrItem = msg.reader().readByte();
						if (treeOrItem == 1)
						{
							CellFarm cellFarm = new CellFarm();
							cellFarm.ID = msg.reader().readByte();
							cellFarm.x = msg.reader().readShort();
							cellFarm.y = msg.reader().readShort();
							cellFarm.direction = msg.reader().readShort();
							cellFarm.idTree = msg.reader().readByte();
							// An idTree of -1 marks an empty cell, and no life-time int follows
							// it, so only the five leading fields are read.
							if (cellFarm.idTree != -1)
							{
								cellFarm.setTimeLive(msg.reader().readInt());
								TreeIFarmnfo treeInfo = GameData.getTreeInfo(cellFarm.idTree);
								if (treeInfo != null)
								{
									cellFarm.name = treeInfo.name;
									cellFarm.IDProduct = treeInfo.IDProduct;
									cellFarm.productCount = treeInfo.productCount;
									cellFarm.IDModel = treeInfo.IDModel;
									cellFarm.IDIcon = treeInfo.IDIcon;
									cellFarm.price = treeInfo.price;
									cellFarm.lifeTime = treeInfo.lifeTime;
								}
							}
							HouseScr.gI().onGetTreeInStore(cellFarm);
						}
						else if (treeOrItem == 2)
						{
							short idItem = msg.reader().readShort();
							short idInfo = msg.reader().readShort();
							short x = msg.reader().readShort();
							short y = msg.reader().readShort();
							short direction = 0;
							if (msg.reader().available() > 0)
							{
								direction = msg.reader().readShort();
							}
							// Direction defaults to 0 when the server omits the last short.
							HouseScr.gI().onGetItemInStore(idItem, idInfo, x, y, direction);
						}
					}
					else if (storeCmd == 4)
					{
						sbyte treeOrItem = msg.reader().readByte();
						if (treeOrItem == 1)
						{
							sbyte idTree = msg.reader().readByte();
							HouseScr.gI().onPutTreeToStore(idTree);
						}
						else if (treeOrItem == 2)
						{
							short idItem = msg.reader().readShort();
							HouseScr.gI().onPutItemToStore(idItem);
						}
					}
					else if (storeCmd == 6)
					{
						// Step 0 asks the player to confirm the upgrade; step 1 applies a
						// completed upgrade.
						sbyte upgradeStep = msg.reader().readByte();
						if (upgradeStep == 0)
						{
							sbyte money_type = msg.reader().readByte();
							int price = msg.reader().readInt();
							int capacity = msg.reader().readInt();
							// The popup is given the current FarmInvenScr.level together with the
							// offered capacity, money type and price.
							InfoPopup.startRequestUpFarmCapacity(FarmInvenScr.level, capacity, money_type, price);
						}
						else if (upgradeStep == 1)
						{
							sbyte moneyType = msg.reader().readByte();
							int price = msg.reader().readInt();
							int newSubCapacity = msg.reader().readInt();
							// Only money types 1 and 2 deduct from the avatar; any other type
							// changes no balance but still applies the capacity change.
							if (moneyType == 1)
							{
								Canvas.avatar.money1 -= price;
							}
							else if (moneyType == 2)
							{
								Canvas.avatar.money2 -= price;
							}
							// Requests a fresh product list from the server before the local
							// capacity numbers are adjusted.
							FarmService.gI().getStoreProduct();
							// Free space grows by the difference between the new and old extra
							// capacity; e.g. subCapacity 100 becoming 150 adds 50 to
							// emptyCapacity.
							FarmInvenScr.emptyCapacity += newSubCapacity - FarmInvenScr.subCapacity;
							FarmInvenScr.subCapacity = newSubCapacity;
							FarmInvenScr.level++;
							// HouseScr keeps its own copy of the capacity figures, so it gets the
							// same adjustment as FarmInvenScr.
							HouseScr.gI().emptyCapacity += newSubCapacity - HouseScr.gI().subCapacity;
							HouseScr.gI().subCapacity = newSubCapacity;
						}
					}
					else if (storeCmd == 7)
					{
						short numItem = msg.reader().readShort();
						short numTree = msg.reader().readShort();
						// Both space values stay 0 when the optional pair is missing.
						short itemSpace = 0;
						short treeSpace = 0;
						if (msg.reader().available() > 0)
						{
							itemSpace = msg.reader().readShort();
							treeSpace = msg.reader().readShort();
						}
						HouseScr.gI().getSpaceOutSide(numItem, numTree, itemSpace, treeSpace);
					}
					break;
				}
				case 7:
				{
					// Inside-store sub-commands: 2 item list, 5 take out, 4 put in, 7 space
					// counts. The list branch is a separate if, so 2 is tested before the 5/4/7
					// chain.
					sbyte storeCmd = msg.reader().readByte();
					if (storeCmd == 2)
					{
						short itemCount = msg.reader().readShort();
						MyVector items = new MyVector();
						for (int l = 0; l < itemCount; l++)
						{
							HouseItem houseItem = new HouseItem();
							houseItem.ID = msg.reader().readShort();
							houseItem.IDInfo = msg.reader().readShort();
							houseItem.KindInOut = HouseItemInfo.KIND_INSIDE;
							// Inside store items use kind 1 both as their KindInOut and for the
							// info lookup.
							HouseItemInfo houseItemInfo = GameData.getHouseItemInfo(houseItem.IDInfo, HouseItemInfo.KIND_INSIDE);
							if (houseItemInfo != null)
							{
								houseItem.name = houseItemInfo.name;
								houseItem.IDModel = houseItemInfo.IDModel;
								houseItem.IDIcon = houseItemInfo.IDIcon;
								houseItem.price = houseItemInfo.price;
								houseItem.price2 = houseItemInfo.price2;
								houseItem.w = houseItemInfo.w;
								houseItem.h = houseItemInfo.h;
								houseItem.dirW = houseItemInfo.w;
								houseItem.dirH = houseItemInfo.h;
								houseItem.TYPE = houseItemInfo.TYPE;
								houseItem.TAB = houseItemInfo.TAB;
								houseItem.actionInteract = houseItemInfo.action;
							}
							items.addElement(houseItem);
						}
						HouseScr.gI().onStoreItemListInSide(items);
					}
					if (storeCmd == 5)
					{
						short idItem = msg.reader().readShort();
						short idInfo = msg.reader().readShort();
						short x = msg.reader().readShort();
						short y = msg.reader().readShort();
						short direction = 0;
						if (msg.reader().available() > 0)
						{
							direction = msg.reader().readShort();
						}
						// Reuses the same take-out handler as the outside store; direction
						// defaults to 0 when omitted.
						HouseScr.gI().onGetItemInStore(idItem, idInfo, x, y, direction);
					}
					else if (storeCmd == 4)
					{
						short idItem = msg.reader().readShort();
						HouseScr.gI().onPutItemToStore(idItem);
					}
					else if (storeCmd == 7)
					{
						short itemsSpace = msg.reader().readShort();
						short treesSpace = msg.reader().readShort();
						// Unlike the outside variant, both counts are mandatory here.
						HouseScr.gI().getSpaceInSide(itemsSpace, treesSpace);
					}
					break;
				}
				case 8:
				{
					// Stable sub-commands: 0 full pet list, 1 add or update one pet, 2 food added,
					// 3 harvest, 4 heal status, 5 delete pet, 6 buy food.
					sbyte stableCmd = msg.reader().readByte();
					Out.Log("-------- ON STABLE " + stableCmd);
					switch (stableCmd)
					{
					case 0:
					{
						// Clears all stable data before the list is read, so this message replaces
						// the pet list rather than merging into it.
						StableManager.deleteAll();
						short petCount = msg.reader().readShort();
						Out.Log("STABLE SIZE PET " + petCount);
						for (short i = 0; i < petCount; i += 1)
						{
							StablePet stablePet = new StablePet();
							stablePet.IDparent = msg.reader().readShort();
							stablePet.ID = msg.reader().readShort();
							stablePet.step = msg.reader().readByte();
							stablePet.state = msg.reader().readByte();
							stablePet.statusHeal = msg.reader().readByte();
							stablePet.curTimeHarvest = msg.reader().readInt();
							stablePet.timeExpiration = msg.reader().readInt();
							StableManager.listStablePet.addElement(stablePet);
							Out.Log(string.Concat(new object[]
							{
								"StablePet ",
								stablePet.IDparent,
								" ",
								stablePet.ID,
								" step ",
								stablePet.step,
								" state ",
								stablePet.state,
								" Heal ",
								stablePet.statusHeal,
								" ",
								stablePet.curTimeHarvest,
								" ",
								stablePet.timeExpiration
							}));
						}
						break;
					}
					case 1:
					{
						short idParent = msg.reader().readShort();
						short idPet = msg.reader().readShort();
						bool isNewPet = false;
						// Updates the pet if it is already known, otherwise builds a new one from
						// the two ids.
						StablePet stablePet = StableManager.getPet(idParent, idPet);
						if (stablePet == null)
						{
							stablePet = new StablePet();
							stablePet.IDparent = idParent;
							stablePet.ID = idPet;
							isNewPet = true;
						}
						// Any pet reported here is marked as having a parent, whether it is new or
						// existing.
						stablePet.noParent = false;
						stablePet.step = msg.reader().readByte();
						stablePet.state = msg.reader().readByte();
						stablePet.statusHeal = msg.reader().readByte();
						stablePet.curTimeHarvest = msg.reader().readInt();
						stablePet.timeExpiration = msg.reader().readInt();
						// New pets load their model and are appended; existing pets only refresh
						// their state through changeState.
						if (isNewPet)
						{
							stablePet.loadModel();
							StableManager.listStablePet.addElement(stablePet);
							// If the stable info dialog is open for this same stable, it is
							// redrawn so the new pet appears at once.
							if (Canvas.currentDialog == StableInfoDiaLog.me && StableInfoDiaLog.gI().IDstable == idParent)
							{
								StableInfoDiaLog.gI().showStableInfo(StableInfoDiaLog.gI().nameStable, StableInfoDiaLog.gI().IDstable, StableInfoDiaLog.gI().IDinfo, false);
							}
						}
						else
						{
							stablePet.changeState();
						}
						break;
					}
					case 2:
					{
						short idParent = msg.reader().readShort();
						// The food count is a single byte, followed by one short food id per
						// entry, each added to the given stable.
						int foodCount = msg.reader().readByte();
						for (int m = 0; m < foodCount; m++)
						{
							short idFood = msg.reader().readShort();
							StableManager.addFood(idParent, idFood);
						}
						break;
					}
					case 3:
					{
						short idParent = msg.reader().readShort();
						int productCount = msg.reader().readByte();
						for (int n = 0; n < productCount; n++)
						{
							// Each harvest record is a part id and a count, applied one at a time
							// through StableManager.harvest.
							short iDPart = msg.reader().readShort();
							short count = msg.reader().readShort();
							StableManager.harvest(idParent, iDPart, count);
						}
						break;
					}
					case 4:
					{
						sbyte mode = msg.reader().readByte();
						short idParent = msg.reader().readShort();
						short idPet = msg.reader().readShort();
						sbyte statusHeal = msg.reader().readByte();
						// Mode 0 updates the pet's heal status directly; any other mode reads an
						// extra time string and opens a heal request popup.
						if (mode == 0)
						{
							StableManager.changeHealStatus(idParent, idPet, statusHeal);
						}
						else
						{
							string time = msg.reader().readUTF();
							global::InfoPopup.startRequestHealBuff(idParent, idPet, time);
						}
						break;
					}
					case 5:
					{
						// This record sends the pet id before the parent id, the reverse of the
						// other stable messages, and deletePet takes them in that same order.
						short idPet = msg.reader().readShort();
						short idParent = msg.reader().readShort();
						StableManager.deletePet(idPet, idParent);
						break;
					}
					case 6:
					{
						short idParent = msg.reader().readShort();
						short idFood = msg.reader().readShort();
						StableManager.onBuyFood(idParent, idFood);
						break;
					}
					}
					break;
				}
				}
			}
			else
			{
				switch (msg.command)
				{
				case 1:
				{
					// Shows the loading popup before decoding starts, and HouseScr data is cleared
					// before any new players or items are read.
					global::MsgPopup.startLoading();
					sbyte area = msg.reader().readByte();
					int idOwner = msg.reader().readInt();
					string nameOwner = msg.reader().readUTF();
					sbyte houseType = msg.reader().readByte();
					HouseScr.gI().clearAllData();
					Out.printLine("on getInfoHouse area " + area + " houseType " + houseType + " IDOwner " + idOwner + " nameOwner " + nameOwner);
					MyVector players = new MyVector();
					sbyte playerCount = msg.reader().readByte();
					Out.printLine("Size Player " + playerCount);
					for (int i = 0; i < playerCount; i++)
					{
						Avatar avatar = new Avatar();
						avatar.ID = msg.reader().readInt();
						avatar.name = msg.reader().readUTF();
						sbyte partCount = msg.reader().readByte();
						for (int j = 0; j < partCount; j++)
						{
							short idPart = msg.reader().readShort();
							SeriPart seriPart = new SeriPart(idPart);
							seriPart.sub_Cmd = 1;
							// The particle block exists on the wire only when this static flag is
							// set; if the flag disagrees with the server, every following read is
							// misaligned.
							if (SeriPart.ReadParticleUpgrade)
							{
								int particleCount = msg.reader().readByte();
								if (particleCount > 0)
								{
									seriPart.particalUpgrade = new ParticalInfo[particleCount];
									for (int l = 0; l < particleCount; l++)
									{
										sbyte kind = msg.reader().readByte();
										short idicon = msg.reader().readShort();
										// Kind 0 is filled only when both the material info and
										// the part are found; kind 1 always calls the particle
										// lookup; any other kind leaves its slot null.
										if (kind == 0)
										{
											materialUpdateInfo materialUpdateInfo = GameData.getMaterialUpdateInfo(idicon);
											if (materialUpdateInfo != null)
											{
												if (seriPart.listRock == null)
												{
													seriPart.listRock = new MyVector();
												}
												seriPart.listRock.addElement(idicon);
												ItemPart part = GameData.getPart(seriPart.idPart);
												if (part != null)
												{
													seriPart.particalUpgrade[l] = GameData.getUpdateParticleIBuyRock(idicon, part.zOrder);
												}
											}
										}
										else if (kind == 1)
										{
											seriPart.particalUpgrade[l] = GameData.getUpdateParticleInfo(idicon);
										}
									}
								}
							}
							avatar.addSeri(seriPart);
						}
						// Position is three shorts; stand action, facing and gender follow in that
						// order.
						avatar.position = new UnityEngine.Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						Out.Log(avatar.name + " " + avatar.position);
						avatar.setMoveStandAction((int)msg.reader().readShort());
						// The action is reset to the current stand action right after
						// setMoveStandAction sets it.
						avatar.action = avatar.STAND_ACTION_CURRENT;
						avatar.setFirDirect((int)msg.reader().readShort());
						avatar.gender = msg.reader().readByte();
						players.addElement(avatar);
					}
					MyVector cells = new MyVector();
					MyVector rooms = new MyVector();
					MyVector items = new MyVector();
					short itemCount = msg.reader().readShort();
					Out.printLine("Size item " + itemCount);
					for (int i = 0; i < itemCount; i++)
					{
						HouseItem houseItem = new HouseItem();
						houseItem.ID = msg.reader().readShort();
						houseItem.IDInfo = msg.reader().readShort();
						houseItem.x = msg.reader().readShort();
						houseItem.y = msg.reader().readShort();
						houseItem.direction = msg.reader().readShort();
						// Area 0 uses the outside catalogue and any positive area uses the inside
						// one; a negative area also falls back to outside.
						sbyte kind = HouseItemInfo.KIND_OUTSIDE;
						if (area > 0)
						{
							kind = HouseItemInfo.KIND_INSIDE;
						}
						houseItem.KindInOut = kind;
						HouseItemInfo houseItemInfo = GameData.getHouseItemInfo(houseItem.IDInfo, kind);
						if (houseItemInfo != null)
						{
							houseItem.name = houseItemInfo.name;
							houseItem.IDModel = houseItemInfo.IDModel;
							houseItem.IDIcon = houseItemInfo.IDIcon;
							houseItem.price = houseItemInfo.price;
							houseItem.price2 = houseItemInfo.price2;
							houseItem.w = houseItemInfo.w;
							houseItem.h = houseItemInfo.h;
							houseItem.dirW = houseItemInfo.w;
							houseItem.dirH = houseItemInfo.h;
							houseItem.TYPE = houseItemInfo.TYPE;
							houseItem.TAB = houseItemInfo.TAB;
							houseItem.actionInteract = houseItemInfo.action;
						}
						items.addElement(houseItem);
					}
					// Area 0 sends farm cells plus the cell price, a positive area sends rooms,
					// and a negative area sends neither, so cells and rooms stay empty.
					if (area == 0)
					{
						sbyte treeCount = msg.reader().readByte();
						Out.printLine("Size tree " + treeCount);
						for (int i = 0; i < treeCount; i++)
						{
							CellFarm cellFarm = new CellFarm();
							cellFarm.x = msg.reader().readShort();
							cellFarm.y = msg.reader().readShort();
							cellFarm.direction = msg.reader().readShort();
							cellFarm.idTree = msg.reader().readByte();
							cellFarm.setTimeLive(msg.reader().readInt());
							// Cells get their list index as ID, so the third tree read becomes
							// cell 2.
							cellFarm.ID = (short)i;
							TreeIFarmnfo treeInfo = GameData.getTreeInfo(cellFarm.idTree);
							if (treeInfo != null)
							{
								cellFarm.name = treeInfo.name;
								cellFarm.IDProduct = treeInfo.IDProduct;
								cellFarm.productCount = treeInfo.productCount;
								cellFarm.IDModel = treeInfo.IDModel;
								cellFarm.IDIcon = treeInfo.IDIcon;
								cellFarm.price = treeInfo.price;
								cellFarm.lifeTime = treeInfo.lifeTime;
							}
							cells.addElement(cellFarm);
						}
						HouseShopScr.priceCellFarm = msg.reader().readInt();
						HouseShopScr.priceCellFarmType = msg.reader().readByte();
						Out.Log(string.Concat(new object[]
						{
							"priceCellFarm ",
							HouseShopScr.priceCellFarm,
							" type ",
							HouseShopScr.priceCellFarmType
						}));
					}
					else if (area > 0)
					{
						sbyte roomCount = msg.reader().readByte();
						Out.printLine("Size Room " + roomCount);
						for (int i = 0; i < roomCount; i++)
						{
							// Each room is a pair of shorts stored as a Vector2.
							UnityEngine.Vector2 room = new UnityEngine.Vector2((float)msg.reader().readShort(), (float)msg.reader().readShort());
							Out.Log("rom " + i + " " + room);
							rooms.addElement(room);
						}
					}
					// The dynamic object list is cleared before reading and set again only after
					// the whole message has been decoded.
					Load.clearListDynamicObj();
					sbyte dynamicObjCount = msg.reader().readByte();
					MyVector dynamicObjs = new MyVector();
					Out.Log("numDynamicObj " + dynamicObjCount);
					for (int i = 0; i < dynamicObjCount; i++)
					{
						int id = msg.reader().readInt();
						sbyte type = msg.reader().readByte();
						short idModel = msg.reader().readShort();
						sbyte dir = msg.reader().readByte();
						UnityEngine.Vector3 position = new UnityEngine.Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						// Type 3 adds an interaction code and two texts, type 2 adds looping, a
						// duration and a point path, types 0 and 1 carry no extra data; any other
						// type reads nothing more and adds no object.
						if (type == 3)
						{
							short actionInteract = msg.reader().readShort();
							string askInfo = msg.reader().readUTF();
							string inviteInfo = msg.reader().readUTF();
							DynamicObject dynamicObject = new DynamicObject(id, type, idModel, dir, position);
							dynamicObject.actionInteract = actionInteract;
							dynamicObject.askInfo = askInfo;
							dynamicObject.inviteInfo = inviteInfo;
							dynamicObjs.addElement(dynamicObject);
						}
						else if (type == 0 || type == 1)
						{
							DynamicObject dynamicObject = new DynamicObject(id, type, idModel, dir, position);
							dynamicObjs.addElement(dynamicObject);
						}
						else if (type == 2)
						{
							bool looping = msg.reader().readBool();
							short timeAnimation = msg.reader().readShort();
							int pointCount = msg.reader().readByte();
							MyVector points = new MyVector();
							for (int j = 0; j < pointCount; j++)
							{
								UnityEngine.Vector3 point = new UnityEngine.Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
								points.addElement(point);
							}
							DynamicObject dynamicObject = new DynamicObject(id, type, idModel, dir, position, looping, timeAnimation, points);
							dynamicObjs.addElement(dynamicObject);
						}
					}
					if (msg.reader().available() > 0)
					{
						// This optional block holds one record per player, in the same order as
						// the player list read above. It reuses playerCount, so the two
						// lists must stay the same length.
						for (int i = 0; i < playerCount; i++)
						{
							Avatar avatar = (Avatar)players.elementAt(i);
							avatar.idClan = msg.reader().readShort();
							avatar.idImgClan = msg.reader().readShort();
							short idImgRank = msg.reader().readShort();
							// Clan images load only when the player has a clan (idClan not -1);
							// the rank image also needs idImgRank not -1.
							if (avatar.idClan != -1)
							{
								IconPartInfo iconClanInfo = GameData.getIconClanInfo(avatar.idImgClan);
								if (iconClanInfo != null)
								{
									avatar.imgClan = iconClanInfo.image();
								}
								if (idImgRank != -1)
								{
									avatar.imgRankClan = ResGame.getImgOnNameChar(idImgRank);
								}
							}
							// The ring and VIP ids are always read, but images load only for ids
							// above 0.
							short idImgRing = msg.reader().readShort();
							if (idImgRing > 0)
							{
								avatar.imgWeddingRing = ResGame.getImgOnNameChar(idImgRing);
							}
							short idImgVip = msg.reader().readShort();
							if (idImgVip > 0)
							{
								avatar.imgVip = ResGame.getImgOnNameChar(idImgVip);
							}
							// Colour ints are optional per player and are checked again before
							// each record.
							if (msg.reader().available() > 0)
							{
								avatar.nameColor = msg.reader().readInt();
								avatar.chatColor = msg.reader().readInt();
							}
						}
					}
					// A zero count leaves the dynamic object list empty.
					if (dynamicObjCount > 0)
					{
						Load.setListDynamicObj(dynamicObjs);
					}
					else
					{
						Load.clearListDynamicObj();
					}
					// Hands everything to HouseScr; rooms is empty for area 0 and cells is empty
					// for positive areas.
					HouseScr.gI().onJoin(area, idOwner, nameOwner, houseType, players, cells, rooms, items);
					break;
				}
				case 105:
				{
					Out.printLine("JOIN_BY_ID");
					sbyte idHouse = msg.reader().readByte();
					short idPlayer = msg.reader().readShort();
					// Joins the given house and player at the origin position.
					ParkService.gI().doJoin(idHouse, idPlayer, new UnityEngine.Vector3(0f, 0f, 0f));
					break;
				}
				case 60:
				{
					Out.printLine("CHANGE_AREA");
					sbyte areaCount = msg.reader().readByte();
					sbyte[] areas = new sbyte[areaCount];
					for (int i = 0; i < areaCount; i++)
					{
						// The server byte is mapped as 2 minus the value, so 0 becomes 2, 1 stays
						// 1 and 2 becomes 0 before being passed to SelectSection.
						areas[i] = (sbyte)(2 - msg.reader().readByte());
					}
					SelectSection.gI().Start(areas);
					break;
				}
				case -21:
				{
					Out.Log("Get request add friend");
					int idSender = msg.reader().readInt();
					string nameSender = msg.reader().readUTF();
					Avatar avatar = Load.getAvatar(idSender);
					// If the sender is on this map and is not the local player, the request goes
					// into that avatar's sub-menu; if the sender is not on the map, a popup asks
					// instead; if the sender is the local player, nothing happens.
					if (avatar != null && Canvas.avatar.ID != idSender)
					{
						avatar.subMenu.addElementMenu(2, 0, avatar.ID);
					}
					else if (avatar == null)
					{
						global::InfoPopup.startRequestAddFriend(idSender, nameSender);
					}
					break;
				}
				case -19:
				{
					Out.Log("Get request add friend");
					int idFriend = msg.reader().readInt();
					string nameFriend = msg.reader().readUTF();
					// After the acceptance notice, the whole friend list is requested again
					// instead of adding this friend locally.
					global::InfoPopup.startOK(nameFriend + MyTT.dongyketbanvoiban);
					ParkService.gI().requestFriendList();
					break;
				}
				case -18:
				{
					short friendCount = msg.reader().readShort();
					Out.Log("Get friendlist: " + friendCount);
					MyVector friends = new MyVector();
					for (int i = 0; i < friendCount; i++)
					{
						// Each friend record is id, name, sex, online flag and status id, in that
						// order.
						Friend friend = new Friend();
						friend.id = msg.reader().readInt();
						friend.name = msg.reader().readUTF();
						friend.sex = msg.reader().readByte();
						friend.isOnline = msg.reader().readBoolean();
						friend.idStatus = msg.reader().readShort();
						friends.addElement(friend);
					}
					ProfileScr.gI().getFriendList(friends);
					break;
				}
				case 71:
				{
					// The kicked flag is set on every call; the kick handler runs only when the
					// dance or waiting room screen is current.
					FindRoomScreen.isBeKickByHost = true;
					if (Canvas.currentScreen == DanceScr.gI())
					{
						DanceScr.gI().beKickByHost();
					}
					else if (Canvas.currentScreen == WaitingRoomScr.gI())
					{
						WaitingRoomScr.gI().beKickByHost();
					}
					break;
				}
				case -38:
				{
					string intro = msg.reader().readUTF();
					sbyte type = msg.reader().readByte();
					short timeAlive = msg.reader().readShort();
					ProfileScr.gI().sIntro = intro;
					// The intro is laid out with 370 for the player's own profile and 410 for
					// someone else's, and its resulting height feeds setInfoDefault.
					if (ProfileScr.gI().isMyProfile)
					{
						ProfileScr.gI().textIntro = ProfileScr.EditText(370, intro);
					}
					else
					{
						ProfileScr.gI().textIntro = ProfileScr.EditText(410, intro);
					}
					ProfileScr.gI().setInfoDefault(ProfileScr.me.textIntro.height, timeAlive, type);
					break;
				}
				case -24:
				{
					int ownerId = msg.reader().readInt();
					string ownerName = msg.reader().readUTF();
					string text = msg.reader().readUTF();
					sbyte isSpeakKind = msg.reader().readByte();
					// Adds the line to the chat screen under the sender's id and name with the
					// received speak kind.
					ChatScreen.gI().addPlayer(ownerId, ownerName, text, false, null, isSpeakKind);
					break;
				}
				case -12:
				{
					Out.printLine("UPDATE_LV");
					// Overwrites xp and both dance and farm levels with the server values; nothing
					// is added to the old values.
					Canvas.avatar.xp = msg.reader().readInt();
					Canvas.avatar.myDanceLevel = msg.reader().readShort();
					Canvas.avatar.myDancePercentLevel = msg.reader().readByte();
					Canvas.avatar.myFarmLevel = msg.reader().readShort();
					Canvas.avatar.myFarmPercentLevel = msg.reader().readByte();
					break;
				}
				case -42:
				{
					sbyte invitekind = msg.reader().readByte();
					sbyte area = msg.reader().readByte();
					int idHost = msg.reader().readInt();
					string nameHost = msg.reader().readUTF();
					// Passes the invite kind, area and host straight to GameScr.
					GameScr.gI().InviteToHome(invitekind, area, idHost, nameHost);
					break;
				}
				case -43:
				{
					int idSender = msg.reader().readInt();
					string nameSender = msg.reader().readUTF();
					int idReceiver = msg.reader().readInt();
					string nameReceiver = msg.reader().readUTF();
					int moneyGift = msg.reader().readInt();
					int expGift = msg.reader().readInt();
					sbyte giftCount = msg.reader().readByte();
					// The gift list is read in full, but only the first part and its duration are
					// used below.
					short[] idParts = new short[giftCount];
					short[] durations = new short[giftCount];
					for (int i = 0; i < giftCount; i++)
					{
						idParts[i] = msg.reader().readShort();
						durations[i] = msg.reader().readShort();
					}
					ItemPart part = GameData.getPart(idParts[0]);
					// The sender sees a confirmation and loses moneyGift from money1 and expGift
					// from money2; the receiver gets a chat line and, outside the dance screen, a
					// popup; any other player only consumes the message.
					if (Canvas.avatar.ID == idSender)
					{
						global::InfoPopup.startOK(MyTT.tangquacho + nameReceiver + " " + MyTT.thanhcong + ".");
						Canvas.avatar.money1 -= moneyGift;
						Canvas.avatar.money2 -= expGift;
					}
					else if (Canvas.avatar.ID == idReceiver)
					{
						string durationText = string.Empty;
						Out.Log(" aaaaa: " + durations[0]);
						int duration = durations[0];
						// Duration -1 selects vinhvien, 7 selects tuan1, 30 selects thang1, and
						// any other value leaves the text empty.
						if (duration != -1)
						{
							if (duration != 7)
							{
								if (duration == 30)
								{
									durationText = MyTT.thang1;
								}
							}
							else
							{
								durationText = MyTT.tuan1;
							}
						}
						else
						{
							durationText = MyTT.vinhvien;
						}
						ChatScreen.gI().addPlayer(0, "admin", nameSender + " " + MyTT.tangchoban + " " + part.name + ". " + MyTT.thoihan + ": " + durationText, false, null, 0);
						if (Canvas.currentScreen != DanceScr.me)
						{
							global::InfoPopup.startOK(nameSender + " " + MyTT.tangchoban + " " + part.name + ". " + MyTT.thoihan + ": " + durationText);
						}
					}
					break;
				}
				case -51:
				{
					string message = msg.reader().readUTF();
					string url = msg.reader().readUTF();
					// Closes the loading popup and drops a fade popup first, so the server popup
					// is not hidden behind them.
					if (Canvas.currentPopup == MsgPopup.gI())
					{
						global::MsgPopup.endNoWait();
					}
					if (Canvas.currentPopup == FadeInOutScr.gI())
					{
						Canvas.currentPopup = null;
					}
					global::InfoPopup.startServerPopupURL(message, url);
					Out.Log("SERVER_POPUP_URL: " + url);
					break;
				}
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure, including reading past the end of the payload, is logged here and the
			// rest of the message is skipped without being rethrown.
			Out.logError(ex);
		}
	}
}
