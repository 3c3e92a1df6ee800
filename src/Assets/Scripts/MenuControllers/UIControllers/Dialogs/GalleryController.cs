/*
 * Gallery screen that shows one item per fish of the current location, each sized by relative
 * caught weight and labelled with its catch count. It also shows the balance and total weight.
 * Depending on showFaceBook it offers Facebook posting and Back, or a single Continue.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GalleryController : MenuController
{
	public UIButton uibContinue;
	public UIButton uibFacebook;
	public UIButton uibBack;
	
	public UITextView uitvFishBucks;
	public UITextView uitvWeight;
	
	public GalleryItem galleryItemTemp;
	public UIDictionary uidFish;
	public Vector3[] positions;
	
	[SerializeField] private PostDecorator postingDecorator;
	
	public bool showFaceBook = true;

	public MenuController mcPost;
	public PostingController mcPosting;
  
  private IDictionary<string, GalleryItem> galleryItems;
  
  /// <summary>
  /// Builds items once from the template. positions must have at least as many entries as the
  /// location has fishes. With no LocationConfig nothing is built, and the next RegisterButtons
  /// tries again.
  /// </summary>
  private void Init(){
    if(LocationConfig.current == null)
      return;
    Fish.Type[] fsh = LocationConfig.current.fishes;
		galleryItems = new Dictionary<string, GalleryItem>(fsh.Length);
		for(int i=0; i<fsh.Length; ++i){
			GalleryItem gi = (GalleryItem) galleryItemTemp.Copy();
      // Attaches the per-fish UI element looked up by fish name, and reparents it under the new
      // item.
      gi.fishUIInfo = (FishUIInfo) uidFish.GetElement(fsh[i].ToString());
			
      gi.transform.rotation = transform.rotation;
			gi.transform.position = transform.position;
			gi.transform.parent = transform;
			gi.transform.localPosition = positions[i];
			
			gi.fishUIInfo.transform.parent = gi.transform;
			gi.fishUIInfo.transform.localPosition = Vector3.zero;
			gi.fishUIInfo.transform.rotation = gi.rotation;
			
			// Keyed by fish name, the same key RegisterButtons uses to find each item.
			galleryItems.Add(fsh[i].ToString(), gi);
			uilCurrent.AddElement(gi);
		}
  }
	
	protected override void RegisterButtons(){
    if(galleryItems == null)
      Init();
    
		if(showFaceBook){
			uibFacebook.onClicked += OnButtonClicked;
			uibBack.onClicked += OnButtonClicked;
			uibContinue.show = false;
		}else{
			uibContinue.onClicked += OnButtonClicked;
			uibFacebook.show = false;
			uibBack.show = false;
		}
		uitvFishBucks.text = string.Format(Constants.current.numFormat, Burse.current.ShowMoney());
		uitvWeight.text = string.Format(Constants.current.numFormat, Statistic.current.weight);
    // Without a location, buttons and totals still update but the per-fish items are skipped,
    // which also avoids using a null galleryItems.
    if(LocationConfig.current == null)
      return;
    Fish.Type[] fsh = LocationConfig.current.fishes;
    float maxWeight = 0;
    for(int i=0; i<fsh.Length; ++i){
      // Per-fish weights arrive as strings and are parsed with float.Parse under the current
      // culture.
      if(maxWeight < float.Parse(Statistic.current.fishWeight((int)fsh[i])))
			  maxWeight = float.Parse(Statistic.current.fishWeight((int)fsh[i]));
		}
    for(int i=0; i<fsh.Length; ++i){
      GalleryItem gl = galleryItems[fsh[i].ToString()];
      // Scales linearly between minSize and maxSize relative to the heaviest fish. For example,
      // weight 3 against a maximum of 6 with sizes 1 to 2 gives 1.5. If nothing was caught, every
      // weight is 0.
      gl.weight = maxWeight != 0 ?
				float.Parse(Statistic.current.fishWeight((int)fsh[i])) / maxWeight * (gl.maxSize - gl.minSize) + gl.minSize
        : 0;
      // The template's itemCount is a translation id whose text is a format string taking the
      // catch count.
      gl.uitvCount.text = string.Format(Localization.current.Translate(galleryItemTemp.itemCount),
                                         Statistic.current.fishCount((int)fsh[i]));
		}
	}
	
	protected override void UnRegisterButtons (){
		// All three handlers are removed, whichever set was added.
		uibFacebook.onClicked -= OnButtonClicked;
		uibBack.onClicked -= OnButtonClicked;
		uibContinue.onClicked -= OnButtonClicked;
	}
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibFacebook.GetInstanceID()){
			postingDecorator.publisher = CreatableSingleton.Create<FacebookPublisher>();
			// Posting returns control to this gallery when done.
			mcPosting.mcNext = this;
			DelegateControl(mcPosting);
		}else if(instanceID == uibContinue.GetInstanceID()){
			DelegateControl(mcPost);
		}else if(instanceID == uibBack.GetInstanceID()){
			DelegateControl(mcParent);
		}
	}
}
