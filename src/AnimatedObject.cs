/*
 * Plays the same JSON frame animation with uGUI Images. Start creates one GameObject per listed
 * object, with an Image loaded from "Images/" plus the name up to its first '0', sized to the
 * sprite's pixel dimensions. PrepareFrame sets anchored position, pivot, scale, rotation and alpha
 * for every object in the current frame. Update steps frames at fps while playing; Play and Stop
 * only toggle that flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedObject : MonoBehaviour {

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
    try {
      // Wraps the frame index. With 30 frames, 30 becomes 0 and -1 becomes 29.
      _currentFrame = (frame + _maxFrame) % _maxFrame;
      List<JSONObject> objects = _json["frame" + _currentFrame].list;

      GameObject obj;
      float x;
      float y;
      float sx;
      float sy;
      float rot;
      for (int i = 0; i < objects.Count; i++) {
          // Every frame entry must name an object created in Start. Otherwise the exception is
          // logged and the remaining objects in that frame are skipped.
          obj = _objs[objects[i]["name"].str] as GameObject;

          x  = objects[i]["x"].n * _scaleFactor;
          y  = objects[i]["y"].n * _scaleFactor;
          sx = objects[i]["scaleX"].n;
          sy = objects[i]["scaleY"].n;
          rot = objects[i]["rotation"].n;
          obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
          // A pivot of (0,0) is the rect's bottom-left corner, so x and y place that corner.
          obj.GetComponent<RectTransform>().pivot = new Vector2(0,0);
          obj.transform.localScale         = new Vector3(sx, sy, 1.0f);
	      // Only z is reset here; x and y keep what anchoredPosition just set.
	      obj.transform.localPosition      = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0.0f);
	      obj.GetComponent<RectTransform>().eulerAngles = new Vector3(0,0,rot);
	      Color objColor = obj.GetComponent<UnityEngine.UI.Image>().color;
	      objColor.a = objects[i]["alpha"].n;
	      obj.GetComponent<UnityEngine.UI.Image>().color = objColor;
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
    // Unlike PrepareFrame, out-of-range frames are ignored rather than wrapped.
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
  public void Play() {
    playing = true;
  }

  void Start() {
    _json = new JSONObject(asset.text, -2, false, false);
    _maxFrame = (int) _json["totalFrames"].n;
    name      = _json["name"].str;

    // Create the list of objects to animate.
    _objs = new Hashtable();
    List<JSONObject> objects = _json["objects"].list;
    for (int i = 0; i < objects.Count; i++) {
      _objs[objects[i].str] = new GameObject(objects[i].str);
      Sprite sprite = Resources.Load<Sprite>("Images/" + objects[i].str.Split('0')[0]);

      Image image = (_objs[objects[i].str] as GameObject).AddComponent<Image>();
      image.sprite = sprite;
      (_objs[objects[i].str] as GameObject).transform.SetParent(gameObject.transform);
      (_objs[objects[i].str] as GameObject).GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.bounds.size.x * sprite.pixelsPerUnit,sprite.bounds.size.y* sprite.pixelsPerUnit) ;

    }

    Play();
  }

  void Update() {
    if (playing == true) {
      time += Time.deltaTime;
      // Leftover time carries to the next frame, so one long frame may advance several animation
      // frames.
      while(time > (1 / fps)) {
        PrepareFrame(_currentFrame + 1);
        time -= (1 / fps);
      }
    }
  }
}
