// The activities, run on the AWT event thread. Each one either fills the answer bag or throws,
// which the agent answers as success=false. Clicks that may open a modal dialog are only posted.
package javahook;

import java.awt.Button;
import java.awt.Checkbox;
import java.awt.CheckboxMenuItem;
import java.awt.Choice;
import java.awt.Color;
import java.awt.Component;
import java.awt.EventQueue;
import java.awt.ItemSelectable;
import java.awt.Label;
import java.awt.Menu;
import java.awt.MenuComponent;
import java.awt.MenuItem;
import java.awt.Point;
import java.awt.TextComponent;
import java.awt.TextField;
import java.awt.Toolkit;
import java.awt.Window;
import java.awt.event.ActionEvent;
import java.awt.event.ItemEvent;
import java.lang.invoke.MethodType;
import java.lang.reflect.Field;
import java.lang.reflect.Method;
import java.lang.reflect.Modifier;
import java.util.ArrayList;
import java.util.List;
import java.util.Map;
import java.util.function.IntConsumer;
import java.util.function.IntFunction;
import javax.swing.AbstractButton;
import javax.swing.JComboBox;
import javax.swing.JLabel;
import javax.swing.JList;
import javax.swing.JMenuItem;
import javax.swing.JTabbedPane;
import javax.swing.JTable;
import javax.swing.JTextField;
import javax.swing.JToggleButton;
import javax.swing.JTree;
import javax.swing.SwingUtilities;
import javax.swing.Timer;
import javax.swing.text.JTextComponent;
import javax.swing.tree.TreeModel;
import javax.swing.tree.TreePath;

final class Activities {
   private Activities() {
   }

   /** Items of a Choice, JComboBox, java.awt.List or JList, seen the same way. */
   private record Items(int count, IntFunction<String> text, int selected, IntConsumer select) {
   }

   /** Runs the activity the request names and answers its output keys. */
   static Map<String, String> run(Map<String, String> in) throws Exception {
      Map<String, String> out = Agent.bag();
      String name = String.valueOf(in.get("name"));
      if (name.equals("GetWindowInfo")) {
         windowInfo(Long.parseLong(in.get("windowHandle").trim()), out);
      } else {
         Window w = Agent.findWindow(in.get("windowClass"), in.get("windowTitle"));
         if (w == null) {
            throw fail("no showing window " + in.get("windowClass") + " titled " + in.get("windowTitle"));
         }
         Agent.Tree tree = new Agent.Tree(w);
         if (name.equals("GetXml")) {
            out.put("xml", tree.xml());
         } else if (name.equals("GetComponentXpath")) {
            Component c = SwingUtilities.getDeepestComponentAt(w, num(in, "x"), num(in, "y"));
            String xpath = c == null ? null : tree.xpath(c);
            out.put("componentXpath", check(xpath, "no component at that point"));
         } else {
            String xpath = in.get("componentXpath");
            Object c = check(xpath == null || xpath.isEmpty() ? null : tree.find(xpath), "no component at " + xpath);
            act(name, c, in, out);
         }
      }
      out.put("success", "true");
      return out;
   }

   private static void act(String name, Object c, Map<String, String> in, Map<String, String> out) throws Exception {
      String ix = in.get("index");
      int index = ix == null || ix.isBlank() ? -1 : num(in, "index");
      switch (name) {
         case "Highlight" -> highlight(as(c, Component.class));
         case "GetText" -> out.put("text", text(c));
         case "SetText" -> {
            if (c instanceof TextComponent t) {
               t.setText(in.get("text"));
            } else {
               as(c, JTextComponent.class).setText(in.get("text"));
            }
         }
         case "PushButton" -> push(c);
         case "SelectMenu" -> selectMenu(c);
         case "SelectTab" -> {
            JTabbedPane t = as(c, JTabbedPane.class);
            t.setSelectedIndex(check(index, t.getTabCount()));
         }
         case "GetSelectedTab" -> {
            JTabbedPane t = as(c, JTabbedPane.class);
            int i = check(t.getSelectedIndex(), t.getTabCount());
            out.put("index", String.valueOf(i));
            out.put("itemText", t.getTitleAt(i));
         }
         case "SelectComboItem", "SelectList" -> {
            Items items = items(c, name.equals("SelectComboItem"));
            String text = in.get("itemText");
            if (text != null && !text.isEmpty()) {
               index = -1;
               for (int i = 0; i < items.count() && index < 0; i++) {
                  index = text.equals(items.text().apply(i)) ? i : -1;
               }
               check(index >= 0 ? index : null, "no item " + text);
            }
            items.select().accept(check(index, items.count()));
         }
         case "GetComboItem", "GetListItem" -> {
            Items items = items(c, name.equals("GetComboItem"));
            int i = check(index < 0 ? items.selected() : index, items.count());
            out.put("index", String.valueOf(i));
            out.put("itemText", items.text().apply(i));
         }
         case "SelectTreeNode" -> {
            JTree t = as(c, JTree.class);
            TreePath p = treePath(t, in.get("treeXpath"));
            t.setSelectionPath(p);
            t.scrollPathToVisible(p);
         }
         case "GetTreeNode" -> {
            JTree t = as(c, JTree.class);
            String s = in.get("treeXpath");
            TreePath p = check(s == null || s.isEmpty() ? t.getSelectionPath() : treePath(t, s), "no selected node");
            Object node = p.getLastPathComponent();
            out.put("text", t.convertValueToText(node, t.isPathSelected(p), t.isExpanded(p),
                  t.getModel().isLeaf(node), t.getRowForPath(p), false));
         }
         case "SelectTable" -> {
            JTable t = as(c, JTable.class);
            int i = check(index, t.getRowCount());
            t.setRowSelectionInterval(i, i);
            t.scrollRectToVisible(t.getCellRect(i, 0, true));
         }
         case "GetTableRow" -> {
            JTable t = as(c, JTable.class);
            int i = check(index < 0 ? t.getSelectedRow() : index, t.getRowCount());
            List<String> cells = new ArrayList<>();
            for (int k = 0; k < t.getColumnCount(); k++) {
               Object v = t.getValueAt(i, k);
               cells.add(v == null ? "/?;" : String.valueOf(v));
            }
            out.put("index", String.valueOf(i));
            out.put("itemText", String.join("/|;", cells));
         }
         case "SelectCheckButton" -> selectCheck(c, Boolean.parseBoolean(String.valueOf(in.get("isSelected")).trim()));
         case "IsSelected" -> out.put("isSelected", String.valueOf(c instanceof Checkbox b ? b.getState()
               : c instanceof CheckboxMenuItem m ? m.getState() : as(c, AbstractButton.class).isSelected()));
         case "IsEnabled" -> out.put("isEnabled", String.valueOf(enabled(c)));
         case "ExecuteMethod" -> out.put("returnValue", execute(c, in));
         default -> throw fail("unknown activity " + name);
      }
   }

   static IllegalArgumentException fail(String message) {
      return new IllegalArgumentException(message);
   }

   private static <T> T check(T value, String message) {
      if (value == null) {
         throw fail(message);
      }
      return value;
   }

   private static int check(int index, int count) {
      if (index < 0 || index >= count) {
         throw fail("index " + index + " out of range 0.." + (count - 1));
      }
      return index;
   }

   private static <T> T as(Object c, Class<T> type) {
      if (!type.isInstance(c)) {
         throw fail(c.getClass().getName() + " is not a " + type.getName());
      }
      return type.cast(c);
   }

   private static int num(Map<String, String> in, String key) {
      return Integer.parseInt(String.valueOf(in.get(key)).trim());
   }

   private static boolean enabled(Object c) {
      return c instanceof MenuItem m ? m.isEnabled() : as(c, Component.class).isEnabled();
   }

   /** Fails for a disabled control: a click on it would do nothing. */
   private static void requireEnabled(Object c) {
      if (!enabled(c)) {
         throw fail("disabled");
      }
   }

   private static void post(java.awt.AWTEvent e) {
      Toolkit.getDefaultToolkit().getSystemEventQueue().postEvent(e);
   }

   private static void postAction(Object source, String command) {
      post(new ActionEvent(source, ActionEvent.ACTION_PERFORMED, command, System.currentTimeMillis(), 0));
   }

   /** Tells item listeners what a user's selection would have told them. */
   private static void postItem(ItemSelectable source, Object item, boolean selected) {
      post(new ItemEvent(source, ItemEvent.ITEM_STATE_CHANGED, item, selected ? ItemEvent.SELECTED : ItemEvent.DESELECTED));
   }

   private static String text(Object c) {
      if (c instanceof TextComponent t) {
         return t.getText();
      } else if (c instanceof JTextComponent t) {
         return t.getText();
      } else if (c instanceof Label l) {
         return l.getText();
      } else if (c instanceof JLabel l) {
         return l.getText();
      } else if (c instanceof AbstractButton b) {
         return b.getText();
      } else if (c instanceof Button b) {
         return b.getLabel();
      } else if (c instanceof Checkbox b) {
         return b.getLabel();
      }
      return as(c, MenuItem.class).getLabel();
   }

   private static void push(Object c) {
      requireEnabled(c);
      if (c instanceof Button b) {
         postAction(b, b.getActionCommand());
      } else if (c instanceof AbstractButton b) {
         EventQueue.invokeLater(b::doClick);
      } else if (c instanceof TextField t) {
         postAction(t, t.getText());
      } else {
         EventQueue.invokeLater(as(c, JTextField.class)::postActionEvent);
      }
   }

   private static void selectMenu(Object c) {
      requireEnabled(c);
      if (c instanceof CheckboxMenuItem m) {
         m.setState(!m.getState());
         postItem(m, m.getLabel(), m.getState());
      } else if (c instanceof MenuItem m && !(c instanceof Menu)) {
         postAction(m, m.getActionCommand());
      } else {
         EventQueue.invokeLater(as(c, JMenuItem.class)::doClick);
      }
   }

   private static void selectCheck(Object c, boolean selected) {
      requireEnabled(c);
      if (c instanceof Checkbox b) {
         if (b.getState() != selected) {
            b.setState(selected);
            postItem(b, b.getLabel(), selected);
         }
      } else if (as(c, JToggleButton.class).isSelected() != selected) {
         JToggleButton b = (JToggleButton) c;
         EventQueue.invokeLater(() -> b.doClick(0));
      }
   }

   private static Items items(Object c, boolean combo) {
      if (combo && c instanceof Choice ch) {
         return new Items(ch.getItemCount(), ch::getItem, ch.getSelectedIndex(), i -> {
            ch.select(i);
            postItem(ch, ch.getItem(i), true);
         });
      } else if (combo) {
         JComboBox<?> cb = as(c, JComboBox.class);
         return new Items(cb.getItemCount(), i -> String.valueOf(cb.getItemAt(i)), cb.getSelectedIndex(), cb::setSelectedIndex);
      } else if (c instanceof java.awt.List l) {
         return new Items(l.getItemCount(), l::getItem, l.getSelectedIndex(), i -> {
            l.select(i);
            l.makeVisible(i);
            postItem(l, i, true);
         });
      }
      JList<?> l = as(c, JList.class);
      return new Items(l.getModel().getSize(), i -> String.valueOf(l.getModel().getElementAt(i)), l.getSelectedIndex(), i -> {
         l.setSelectedIndex(i);
         l.ensureIndexIsVisible(i);
      });
   }

   /** "0,2,1": the root (always 0), its third child, that node's second child. */
   private static TreePath treePath(JTree t, String path) {
      String[] steps = check(path, "no tree path").split(",");
      TreeModel model = t.getModel();
      Object node = check(model.getRoot(), "empty tree");
      check(Integer.parseInt(steps[0].trim()), 1);
      TreePath p = new TreePath(node);
      for (int k = 1; k < steps.length; k++) {
         node = model.getChild(node, check(Integer.parseInt(steps[k].trim()), model.getChildCount(node)));
         p = p.pathByAddingChild(node);
      }
      return p;
   }

   /** Frames the component with four small red always-on-top windows for a second. */
   private static void highlight(Component c) {
      Point p = c.getLocationOnScreen();
      int b = 3, x = p.x - b, y = p.y - b, w = c.getWidth() + 2 * b, h = c.getHeight() + 2 * b;
      int[][] edges = {{x, y, w, b}, {x, y + h - b, w, b}, {x, y, b, h}, {x + w - b, y, b, h}};
      List<Window> frame = new ArrayList<>();
      for (int[] e : edges) {
         Window edge = new Window((Window) null);
         edge.setBackground(Color.RED);
         edge.setFocusableWindowState(false);
         edge.setAlwaysOnTop(true);
         edge.setBounds(e[0], e[1], e[2], e[3]);
         edge.setVisible(true);
         frame.add(edge);
      }
      Timer timer = new Timer(1000, e -> frame.forEach(Window::dispose));
      timer.setRepeats(false);
      timer.start();
   }

   /** Finds the method by name and JNI descriptor up the class hierarchy, or null. */
   private static Method method(Class<?> type, String name, String descriptor) {
      for (Class<?> k = type; k != null; k = k.getSuperclass()) {
         Method m = method(k.getDeclaredMethods(), name, descriptor);
         if (m != null) {
            return m;
         }
      }
      return method(type.getMethods(), name, descriptor);
   }

   private static Method method(Method[] methods, String name, String descriptor) {
      for (Method m : methods) {
         if (m.getName().equals(name) && descriptor.equals(
               MethodType.methodType(m.getReturnType(), m.getParameterTypes()).toMethodDescriptorString())) {
            return m;
         }
      }
      return null;
   }

   private static String execute(Object c, Map<String, String> in) throws Exception {
      String name = in.get("methodName"), signature = String.valueOf(in.get("methodSignature")).trim();
      Method m = check(method(c.getClass(), name, signature), "no method " + name + signature);
      String text = in.get("methodParameters");
      String[] values = text == null || text.isEmpty() ? new String[0] : text.split(",", -1);
      Class<?>[] types = m.getParameterTypes();
      if (values.length != types.length) {
         throw fail(types.length + " arguments expected, " + values.length + " given");
      }
      Object[] args = new Object[types.length];
      for (int i = 0; i < types.length; i++) {
         args[i] = convert(types[i], values[i]);
      }
      Agent.open(m.getDeclaringClass());
      m.setAccessible(true);
      Object result = m.invoke(Modifier.isStatic(m.getModifiers()) ? null : c, args);
      return m.getReturnType() == void.class ? "" : String.valueOf(result);
   }

   /** A String argument as it is; a primitive, box or enum through its static valueOf(String). */
   private static Object convert(Class<?> type, String value) throws Exception {
      if (type.isAssignableFrom(String.class)) {
         return value;
      }
      Class<?> box = MethodType.methodType(type).wrap().returnType();
      if (box == Character.class) {
         return check(value.length() == 1 ? value.charAt(0) : null, "one character expected: " + value);
      }
      Method valueOf = box.getMethod("valueOf", String.class);
      if (!Modifier.isStatic(valueOf.getModifiers()) || !box.isAssignableFrom(valueOf.getReturnType())) {
         throw fail("cannot convert to " + type.getName());
      }
      return valueOf.invoke(null, value.trim());
   }

   /** Answers the showing window whose peer (or a peer inside it) has that X window id. */
   private static void windowInfo(long id, Map<String, String> out) throws Exception {
      Agent.open(Component.class);
      for (Window w : Window.getWindows()) {
         if (w.isShowing() && hasWindowId(w, id)) {
            out.put("windowTitle", Agent.title(w));
            out.put("windowClass", w.getClass().getName());
            return;
         }
      }
      throw fail("no window with id " + id);
   }

   private static boolean hasWindowId(Object c, long id) throws Exception {
      Field field = (c instanceof Component ? Component.class : MenuComponent.class).getDeclaredField("peer");
      field.setAccessible(true);
      Object peer = field.get(c);
      for (String name : new String[] {"getWindow", "getContentWindow"}) {
         Method m = peer == null ? null : method(peer.getClass(), name, "()J");
         if (m != null) {
            Agent.open(m.getDeclaringClass());
            m.setAccessible(true);
            if ((Long) m.invoke(peer) == id) {
               return true;
            }
         }
      }
      for (Object child : Agent.children(c)) {
         if (hasWindowId(child, id)) {
            return true;
         }
      }
      return false;
   }
}
