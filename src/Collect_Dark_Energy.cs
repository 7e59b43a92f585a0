/*
 * Turns a placed orb into a one-time pickup whose state is kept between sessions through ES2 save
 * keys. The level and energy_number fields select the key
 * Collect_Dark_Energy1_{level}_{energy_number}. Start reads that key so an orb already taken is
 * hidden and removed as the scene loads. When the player touches the orb, OnTriggerEnter raises
 * the world total DE_W1_Total and the per-level total DE_W1L{level}_Total by one and writes the
 * orb's key as true. It then grants PlatAmmount of the first store currency and, when signed in,
 * increments a Play Games event. Both paths end in DarkEnergyDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

using Soomla;
using Soomla.Store;

using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Needs a Collider that takes part in trigger events, a Renderer and an AudioSource on the same
/// object, because OnTriggerEnter and DarkEnergyDestroy fetch all three with GetComponent.
/// </summary>
public class Collect_Dark_Energy : MonoBehaviour {

	/// <summary>
	/// Level within the world, 1 to 8; both switches handle only these values, so any other level
	/// never gets a save key.
	/// </summary>
	public int level;
	/// <summary>
	/// Position of the orb within its level, 1 to 5. It is the last number of the save key, so two
	/// orbs in one level with the same number share one saved flag.
	/// </summary>
	public int energy_number;

	/// <summary>
	/// Holds the flag read back in Start; it stays false when no key exists, and a pickup never
	/// writes it.
	/// </summary>
	private bool collected;
	/// <summary>
	/// Working copy of DE_W1_Total during a pickup: loaded, raised by one and saved back each time.
	/// </summary>
	private int totalWorld;

	private SimpleHealth HP;

	/// <summary>
	/// Units of StoreInfo.Currencies[0] that each pickup grants through Soomla; set per orb, 10 by
	/// default.
	/// </summary>
	public int PlatAmmount = 10;


	/// <summary>
	/// Runs once before the first frame to restore collected orbs. The existence check comes before
	/// the load, so on a fresh save with no key the orb stays active.
	/// </summary>
	void Start ()
	{
		// The outer switch picks the level digit of the key and the inner switch picks the orb
		// digit; the 40 leaves differ only in the key string.
		switch(level) {
			case 1:
				switch(energy_number) {
					case 1:
						// Level 1, orb 1. For example, level 1 with energy_number 3 lands in the
						// third case below and reads Collect_Dark_Energy1_1_3.
						if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_1_1")) {
							collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_1_1");
							// Only a stored true removes the orb; a stored false leaves it
							// collectible.
							if(collected == true){
								// Hides the orb at once and schedules its removal, so a collected
								// orb cannot fire its trigger again.
								DarkEnergyDestroy();
							}
						}
						break;
					case 2:
						if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_1_2")) {
							collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_1_2");
							if(collected == true){
								DarkEnergyDestroy();
							}
						}
						break;
					case 3:
						if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_1_3")) {
							collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_1_3");
							if(collected == true){
								DarkEnergyDestroy();
							}
						}
						break;
					case 4:
						if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_1_4")) {
							collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_1_4");
							if(collected == true){
								DarkEnergyDestroy();
							}
						}
						break;
					case 5:
						if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_1_5")) {
							collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_1_5");
							if(collected == true){
								DarkEnergyDestroy();
							}
						}
						break; 
					}
					// Ends level 1. An energy_number outside 1 to 5 matches no inner case, and the
					// orb stays in play.
					break;
				// Level 2 repeats the same check with keys Collect_Dark_Energy1_2_1 to
				// Collect_Dark_Energy1_2_5.
				case 2:
					switch(energy_number) {
						case 1:
							if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_2_1")) {
								collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_2_1");
								if(collected == true){
									DarkEnergyDestroy();
								}
							}
							break;
						case 2:
							if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_2_2")) {
								collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_2_2");
								if(collected == true){
									DarkEnergyDestroy();
								}
							}
							break;
						case 3:
							if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_2_3")) {
								collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_2_3");
								if(collected == true){
									DarkEnergyDestroy();
								}
							}
							break;
						case 4:
							if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_2_4")) {
								collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_2_4");
								if(collected == true){
									DarkEnergyDestroy();
								}
							}
							break;
						case 5:
							if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_2_5")) {
								collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_2_5");
								if(collected == true){
									DarkEnergyDestroy();
								}
							}
							break; 
						}
						break;
						// Level 3 keys end in 1_3_N for orb N.
						case 3:
							switch(energy_number) {
								case 1:
									if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_3_1")) {
										collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_3_1");
										if(collected == true){
											DarkEnergyDestroy();
										}
									}
									break;
								case 2:
									if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_3_2")) {
										collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_3_2");
										if(collected == true){
											DarkEnergyDestroy();
										}
									}
									break;
								case 3:
									if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_3_3")) {
										collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_3_3");
										if(collected == true){
											DarkEnergyDestroy();
										}
									}
									break;
								case 4:
									if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_3_4")) {
										collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_3_4");
										if(collected == true){
											DarkEnergyDestroy();
										}
									}
									break;
								case 5:
									if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_3_5")) {
										collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_3_5");
										if(collected == true){
											DarkEnergyDestroy();
										}
									}
									break; 
								}
								break;
							// Level 4; orb 4 here reads Collect_Dark_Energy1_4_4.
							case 4:
								switch(energy_number) {
									case 1:
										if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_4_1")) {
											collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_4_1");
											if(collected == true){
												DarkEnergyDestroy();
											}
										}
										break;
									case 2:
										if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_4_2")) {
											collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_4_2");
											if(collected == true){
												DarkEnergyDestroy();
											}
										}
										break;
									case 3:
										if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_4_3")) {
											collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_4_3");
											if(collected == true){
												DarkEnergyDestroy();
											}
										}
										break;
									case 4:
										if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_4_4")) {
											collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_4_4");
											if(collected == true){
												DarkEnergyDestroy();
											}
										}
										break;
									case 5:
										if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_4_5")) {
											collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_4_5");
											if(collected == true){
												DarkEnergyDestroy();
											}
										}
										break; 
									}
									break;
								// Level 5, same pattern.
								case 5:
									switch(energy_number) {
										case 1:
											if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_5_1")) {
												collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_5_1");
												if(collected == true){
													DarkEnergyDestroy();
												}
											}
											break;
										case 2:
											if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_5_2")) {
												collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_5_2");
												if(collected == true){
													DarkEnergyDestroy();
												}
											}
											break;
										case 3:
											if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_5_3")) {
												collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_5_3");
												if(collected == true){
													DarkEnergyDestroy();
												}
											}
											break;
										case 4:
											if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_5_4")) {
												collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_5_4");
												if(collected == true){
													DarkEnergyDestroy();
												}
											}
											break;
										case 5:
											if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_5_5")) {
												collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_5_5");
												if(collected == true){
													DarkEnergyDestroy();
												}
											}
											break;
										}
										break;
									// Level 6, same pattern.
									case 6:
										switch(energy_number) {
											case 1:
												if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_6_1")) {
													collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_6_1");
													if(collected == true){
														DarkEnergyDestroy();
													}
												}
												break;
											case 2:
												if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_6_2")) {
													collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_6_2");
													if(collected == true){
														DarkEnergyDestroy();
													}
												}
												break;
											case 3:
												if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_6_3")) {
													collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_6_3");
													if(collected == true){
														DarkEnergyDestroy();
													}
												}
												break;
											case 4:
												if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_6_4")) {
													collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_6_4");
													if(collected == true){
														DarkEnergyDestroy();
													}
												}
												break;
											case 5:
												if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_6_5")) {
													collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_6_5");
													if(collected == true){
														DarkEnergyDestroy();
													}
												}
												break; 
											}
											break;
										// Level 7, same pattern.
										case 7:
											switch(energy_number) {
												case 1:
													if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_7_1")) {
														collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_7_1");
														if(collected == true){
															DarkEnergyDestroy();
														}
													}
													break;
												case 2:
													if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_7_2")) {
														collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_7_2");
														if(collected == true){
															DarkEnergyDestroy();
														}
													}
													break;
												case 3:
													if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_7_3")) {
														collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_7_3");
														if(collected == true){
															DarkEnergyDestroy();
														}
													}
													break;
												case 4:
													if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_7_4")) {
														collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_7_4");
														if(collected == true){
															DarkEnergyDestroy();
														}
													}
													break;
												case 5:
													if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_7_5")) {
														collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_7_5");
														if(collected == true){
															DarkEnergyDestroy();
														}
													}
													break; 
												}
												break;
											// Level 8 is the last level handled. There is no
											// default case, so a level of 0 or 9 restores nothing.
											case 8:
												switch(energy_number) {
													case 1:
														if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_8_1")) {
															collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_8_1");
															if(collected == true){
																DarkEnergyDestroy();
															}
														}
														break;
													case 2:
														if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_8_2")) {
															collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_8_2");
															if(collected == true){
																DarkEnergyDestroy();
															}
														}
														break;
													case 3:
														if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_8_3")) {
															collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_8_3");
															if(collected == true){
																DarkEnergyDestroy();
															}
														}
														break;
													case 4:
														if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_8_4")) {
															collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_8_4");
															if(collected == true){
																DarkEnergyDestroy();
															}
														}
														break;
													case 5:
														if(ES2.Exists("ntmcdata.amz?tag=Collect_Dark_Energy1_8_5")) {
															collected = ES2.Load<bool>("ntmcdata.amz?tag=Collect_Dark_Energy1_8_5");
															if(collected == true){
																DarkEnergyDestroy();
															}
														}
														break;
												}
												break;
		}
	}

	
	/// <summary>
	/// Fires for each collider that enters the orb's trigger, but only the Player tag counts. The
	/// steps below run once, because the collider is switched off first.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {

			// Disabled before any saving, so a second contact during the same pickup cannot count
			// the orb twice.
			this.GetComponent<Collider>().enabled = false;
			// Hides the orb at once while the object itself lives on.
			this.GetComponent<Renderer>().enabled = false;
			// The sound plays from this object. DarkEnergyDestroy keeps the object alive for its
			// delay instead of destroying it at once, which would cut the sound off.
			this.GetComponent<AudioSource>().Play();

			// Each level branch makes the same three writes: world total, per-level total, orb
			// flag. A level outside 1 to 8 skips all three and leaves the orb hidden but not
			// destroyed, though the currency below is still granted.
			switch(level) {
				case 1:
					// Starts at zero, so a missing per-level key becomes 1 after the else branch
					// adds one.
					int counter = 0;
					// Every level in this switch adds to this same world total, so it counts
					// pickups across levels 1 to 8; for example, 4 saved plus one pickup saves 5.
					totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
					totalWorld++;
					ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
					// Per-level count: an existing value of 2 becomes 3 and is saved.
					if(ES2.Exists("ntmcdata.amz?tag=DE_W1L1_Total")) {
						counter = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L1_Total"); 
						counter++;
						ES2.Save(counter,"ntmcdata.amz?tag=DE_W1L1_Total");
					}
					else {
						// No key yet, so counter goes from 0 to 1.
						counter++;
					}
					// Written after either branch, so the stored value matches counter. On a first
					// pickup this write creates the key with 1.
					ES2.Save(counter,"ntmcdata.amz?tag=DE_W1L1_Total");
					// Marks this orb collected under the same key Start checks, then removes it.
					// An energy_number outside 1 to 5 saves nothing here and leaves the orb hidden
					// but alive.
					switch(energy_number) {
						case 1:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_1_1");
							DarkEnergyDestroy();
							break;
						case 2:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_1_2");
							DarkEnergyDestroy();
							break;
						case 3:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_1_3");
							DarkEnergyDestroy();
							break;
						case 4:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_1_4");
							DarkEnergyDestroy();
							break;
						case 5:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_1_5");
							DarkEnergyDestroy();
							break;
					}
					break;
				case 2:
					// From level 2 on, a missing per-level key is saved as 1 directly, so the
					// local counter is used only when the key already exists.
					int counter1 = 0;
					totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
					totalWorld++;
					ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
					if(ES2.Exists("ntmcdata.amz?tag=DE_W1L2_Total")) {
						counter1 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L2_Total"); 
						counter1++;
						ES2.Save(counter1,"ntmcdata.amz?tag=DE_W1L2_Total");
					}
					else {
						// The first pickup in level 2 creates DE_W1L2_Total with 1.
						ES2.Save(1,"ntmcdata.amz?tag=DE_W1L2_Total");
					}
					// The key Collect_Dark_Energy1_2_N matches the one Start reads for level 2.
					switch(energy_number) {
						case 1:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_2_1");
							DarkEnergyDestroy();
							break;
						case 2:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_2_2");
							DarkEnergyDestroy();
							break;
						case 3:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_2_3");
							DarkEnergyDestroy();
							break;
						case 4:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_2_4");
							DarkEnergyDestroy();
							break;
						case 5:
							ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_2_5");
							DarkEnergyDestroy();
							break;
					}
					break;
					// Level 3 updates DE_W1L3_Total in the same way.
					case 3:
						int counter3 = 0;
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L3_Total")) {
							counter3 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L3_Total"); 
							counter3++;
							ES2.Save(counter3,"ntmcdata.amz?tag=DE_W1L3_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L3_Total");
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_3_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_3_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_3_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_3_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_3_5");
								DarkEnergyDestroy();
								break;
						}
						break;
					// Level 4 declares its counter inside the existing-key branch, since the
					// missing-key branch never needs it.
					case 4:
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L4_Total")) {
							int counter4 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L4_Total"); 
							counter4++;
							ES2.Save(counter4,"ntmcdata.amz?tag=DE_W1L4_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L4_Total");
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_4_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_4_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_4_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_4_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_4_5");
								DarkEnergyDestroy();
								break;
						}
						break;
					// Level 5 uses DE_W1L5_Total.
					case 5:
						int counter5 = 0;
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L5_Total")) {
							counter5 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L5_Total"); 
							counter5++;
							ES2.Save(counter5,"ntmcdata.amz?tag=DE_W1L5_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L5_Total");	
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_5_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_5_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_5_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_5_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_5_5");
								DarkEnergyDestroy();
								break;
						}
						break;
					// Level 6 uses DE_W1L6_Total.
					case 6:
						int counter6 = 0;
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L6_Total")) {
							counter6 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L6_Total"); 
							counter6++;
							ES2.Save(counter6,"ntmcdata.amz?tag=DE_W1L6_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L6_Total");	
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_6_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_6_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_6_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_6_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_6_5");
								DarkEnergyDestroy();
								break;
						}
						break;
					// Level 7 uses DE_W1L7_Total.
					case 7:
						int counter7 = 0;
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L7_Total")) {
							counter7 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L7_Total"); 
							counter7++;
							ES2.Save(counter7,"ntmcdata.amz?tag=DE_W1L7_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L7_Total");	
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_7_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_7_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_7_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_7_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_7_5");
								DarkEnergyDestroy();
								break;
						}
						break;
					// Level 8 is the last. For example, a third pickup here moves DE_W1L8_Total
					// from 2 to 3 and raises DE_W1_Total by one as well.
					case 8:
						int counter8 = 0;
						totalWorld = ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"); 
						totalWorld++;
						ES2.Save(totalWorld,"ntmcdata.amz?tag=DE_W1_Total");
						if(ES2.Exists("ntmcdata.amz?tag=DE_W1L8_Total")) {
							counter8 = ES2.Load<int>("ntmcdata.amz?tag=DE_W1L8_Total"); 
							counter8++;
							ES2.Save(counter8,"ntmcdata.amz?tag=DE_W1L8_Total");
						}
						else {
							ES2.Save(1,"ntmcdata.amz?tag=DE_W1L8_Total");	
						}
						switch(energy_number) {
							case 1:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_8_1");
								DarkEnergyDestroy();
								break;
							case 2:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_8_2");
								DarkEnergyDestroy();
								break;
							case 3:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_8_3");
								DarkEnergyDestroy();
								break;
							case 4:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_8_4");
								DarkEnergyDestroy();
								break;
							case 5:
								ES2.Save(true,"ntmcdata.amz?tag=Collect_Dark_Energy1_8_5");
								DarkEnergyDestroy();
								break;
						}
						break;
		}

			// Granted on every Player pickup, whatever the level, after the saves; the amount goes
			// to the first currency in the Soomla store info.
			StoreInventory.GiveItem(StoreInfo.Currencies[0].ItemId, PlatAmmount);

			// Event reporting is skipped when the player is not signed in, so pickups made offline
			// still save and reward but are not counted on Play Games.
			if(Social.Active.localUser.authenticated)
			{
				// Adds one per pickup to the Play Games event with this id.
				PlayGamesPlatform.Instance.Events.IncrementEvent("GPGS_EVENT_ID_PLACEHOLDER",1);
			}
		}
	}

	/// <summary>
	/// Both the restore path and the pickup path use the same 5 second delay. The orb is hidden and
	/// its collider switched off at once, so a restored orb cannot be taken again meanwhile.
	/// </summary>
	void DarkEnergyDestroy()
	{
		// Repeats what OnTriggerEnter already switched off, so the restore path from Start gets
		// the same effect.
		this.GetComponent<Collider>().enabled = false;
		this.GetComponent<Renderer>().enabled = false;
		Destroy(this.gameObject, 5);
	}
}
