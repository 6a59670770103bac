/*
 * Plays a frame animation read from a JSON TextAsset. Start builds one parent GameObject per entry
 * in "objects", each with a child UISprite from the "Animations" atlas, and stores the parents by
 * name in _objs. Update advances frames at fps while playing. PrepareFrame applies each listed
 * object's position, scale, rotation and alpha for that frame. Names containing "Big_Win_Glow" are
 * skipped in both places.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Animated3DObject : MonoBehaviour {

  private JSONObject _json;
  public TextAsset  asset;
  private float     _scaleFactor = 1.0f;
  private int       _currentFrame;
  private int       _maxFrame;
  private Hashtable _objs;

  public float fps = 24.0f;
  private bool playing;
  private float time;

  /**
   * Prepares a specific frame for loading.
   * @param frame
   *        The frame to prepare for loading.
   */
  private void PrepareFrame(int frame) {
    // Any failure, such as a missing key or an unknown object name, is logged, and the rest of
    // that frame's objects are left unchanged.
    try {
      // Adding _maxFrame before the modulo wraps both ends. With 30 frames, -1 becomes 29 and 30
      // becomes 0.
      _currentFrame = (frame + _maxFrame) % _maxFrame;
      List<JSONObject> objects = _json["frame" + _currentFrame].list;

      GameObject obj;
      float x;
      float y;
      float sx;
      float sy;
      float rot;
      for (int i = 0; i < objects.Count; i++) {
          // Start never creates these objects, so the lookup below would return null for them.
          if (objects[i]["name"].str.IndexOf("Big_Win_Glow") > -1)
          continue;

          obj = _objs[objects[i]["name"].str] as GameObject;

          x  = objects[i]["x"].n * _scaleFactor;
          y  = objects[i]["y"].n * _scaleFactor;
          sx = objects[i]["scaleX"].n;
          sy = objects[i]["scaleY"].n;
          rot = objects[i]["rotation"].n;

          obj.transform.localPosition = new Vector3(x, y, -1.0f);
          obj.transform.localScale = new Vector3(sx, sy, 1.0f);
	      obj.transform.eulerAngles = new Vector3(0,0,rot);

	      // Alpha goes on the child "_Sprite" object created in Start, not on the parent.
	      Color objColor = obj.transform.FindChild( objects[i]["name"].str + "_Sprite").GetComponent<UISprite>().color;
	      objColor.a = objects[i]["alpha"].n;
	      obj.transform.FindChild( objects[i]["name"].str + "_Sprite").GetComponent<UISprite>().color = objColor;
      }
    }
    catch (Exception ex) { Debug.Log("Exception : " + ex); }
  }

  /**
   * Goes to a specific frame and stops.
   * @param frame
   *        The frame to go to.
   */
  public void GotoAndStop(int frame = 0) {
    // Out-of-range frames are ignored here instead of being wrapped as in PrepareFrame.
    if (frame < 0 || frame > _maxFrame - 1){
    	return;
    }
    PrepareFrame(frame);
    Stop();
  }

  public void GotoAndStopFinal() {
    GotoAndStop(_maxFrame - 1);
  }

  /**
   * Stops the animation.
   */
  public void Stop() {
    playing = false;
  }

  /**
   * Plays the animation.
   */
  public void Play(int frame = -1) {
  	// A frame argument jumps there first; -1 resumes from the current frame.
  	if (frame != -1) {
  		_currentFrame = frame;
        PrepareFrame(_currentFrame);
  	}
    playing = true;
  }

  void Start() {

    _json = new JSONObject(asset.text, -2, false, false);
    // Frames are read from keys "frame0" through "frame" plus totalFrames minus one.
    _maxFrame = (int) _json["totalFrames"].n;
    name      = _json["name"].str;

    // Create the list of objects to animate.

    _objs = new Hashtable();
    List<JSONObject> objects = _json["objects"].list;
    for (int i = 0; i < objects.Count; i++) {
      if (objects[i].str.IndexOf("Big_Win_Glow") > -1)
      continue;

      _objs[objects[i].str] = new GameObject(objects[i].str);

      GameObject childObj = new GameObject(objects[i].str + "_Sprite");
      childObj.transform.SetParent((_objs[objects[i].str]as GameObject).transform);

      Debug.Log("asd : " + "Images2/" + objects[i].str.Split('0')[1]);
      UISprite imgComp = childObj.AddComponent<UISprite>();
      imgComp.atlas = Resources.Load<UIAtlas>("Animations");
      // The sprite name is the object name up to its first '0'. For example, "Coin01" uses sprite
      // "Coin".
      imgComp.spriteName = objects[i].str.Split('0')[0];

      (_objs[objects[i].str] as GameObject).transform.SetParent(transform);
      (_objs[objects[i].str] as GameObject).transform.localScale = new Vector3(1,1,1);
      (_objs[objects[i].str] as GameObject).transform.localPosition = new Vector3(0,0,0);

      imgComp.MakePixelPerfect();
      childObj.transform.localPosition = new Vector3(0,0,0);

    }

    // No pose is applied here, so the first pose shown is frame 1, applied by Update.
    Play(-1);
  }

  void Update() {
    if (playing == true) {
      time += Time.deltaTime;
      // Leftover time carries over, so a slow frame can advance several animation frames. At 24
      // fps, 0.1 s advances two frames and keeps about 0.017 s.
      while (time > (1 / fps)) {
        PrepareFrame(_currentFrame + 1);
        time -= (1 / fps);
      }
    }
  }
}
