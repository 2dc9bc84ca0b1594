// Agent loaded into the target JVM by dynamic attach: reads one request bag, runs the activity on
// the AWT event thread and writes the answer bag. Also holds the bag format, the window lookup
// and the component tree as XML.
package javahook;

import java.awt.Component;
import java.awt.Container;
import java.awt.Dialog;
import java.awt.EventQueue;
import java.awt.Frame;
import java.awt.Menu;
import java.awt.MenuBar;
import java.awt.Window;
import java.io.StringWriter;
import java.lang.instrument.Instrumentation;
import java.lang.reflect.InvocationTargetException;
import java.nio.charset.StandardCharsets;
import java.nio.file.Files;
import java.nio.file.Path;
import java.util.ArrayList;
import java.util.Arrays;
import java.util.IdentityHashMap;
import java.util.List;
import java.util.Map;
import java.util.Set;
import java.util.TreeMap;
import java.util.concurrent.ExecutionException;
import java.util.concurrent.FutureTask;
import java.util.concurrent.TimeUnit;
import java.util.regex.Pattern;
import javax.swing.JMenu;
import javax.xml.parsers.DocumentBuilderFactory;
import javax.xml.transform.OutputKeys;
import javax.xml.transform.Transformer;
import javax.xml.transform.TransformerFactory;
import javax.xml.transform.dom.DOMSource;
import javax.xml.transform.stream.StreamResult;
import javax.xml.xpath.XPathConstants;
import javax.xml.xpath.XPathFactory;
import org.w3c.dom.Document;
import org.w3c.dom.Element;
import org.w3c.dom.Node;

public final class Agent {
   private static final String SLASH = "//;", PAIR = "/=;", RECORD = "/|;", NULL = "/?;";
   private static volatile Instrumentation instrumentation;

   private Agent() {
   }

   /** Entry point of every load: options is the request file, the answer goes to options.out. */
   public static void agentmain(String options, Instrumentation inst) {
      instrumentation = inst;
      Map<String, String> out = null;
      try {
         Map<String, String> in = readBag(Files.readString(Path.of(options), StandardCharsets.UTF_8));
         String t = in.get("timeout");
         long timeout = t == null || t.isEmpty() ? 0 : Long.parseLong(t.trim());
         FutureTask<Map<String, String>> task = new FutureTask<>(() -> Activities.run(in));
         EventQueue.invokeLater(task);
         try {
            out = task.get(timeout > 0 ? timeout : 10000, TimeUnit.MILLISECONDS);
         } finally {
            task.cancel(false);
         }
      } catch (Throwable e) {
         out = failure(e);
      }
      try {
         Files.writeString(Path.of(options + ".out"), writeBag(out), StandardCharsets.UTF_8);
      } catch (Throwable e) {
         // Nothing left to report to: the native side answers false when the file is missing.
      }
   }

   /** success=false, with the reason in "message" for whoever reads the raw answer. */
   private static Map<String, String> failure(Throwable e) {
      while (e.getCause() != null && (e instanceof ExecutionException || e instanceof InvocationTargetException)) {
         e = e.getCause();
      }
      Map<String, String> out = bag();
      out.put("success", "false");
      out.put("message", e.toString());
      return out;
   }

   static Map<String, String> bag() {
      return new TreeMap<>(String.CASE_INSENSITIVE_ORDER);
   }

   static Map<String, String> readBag(String data) {
      Map<String, String> bag = bag();
      for (String record : data.split(Pattern.quote(RECORD))) {
         int i = record.indexOf(PAIR);
         String key = i < 0 ? record : record.substring(0, i);
         if (!key.isEmpty()) {
            String value = i < 0 ? null : record.substring(i + PAIR.length());
            int j = value == null ? -1 : value.indexOf(PAIR);
            value = j < 0 ? value : value.substring(0, j);
            bag.put(key.replace(SLASH, "/"), value == null || value.equals(NULL) ? null : value.replace(SLASH, "/"));
         }
      }
      return bag;
   }

   static String writeBag(Map<String, String> bag) {
      StringBuilder sb = new StringBuilder();
      bag.forEach((k, v) -> sb.append(k.replace("/", SLASH)).append(PAIR)
            .append(v == null ? NULL : v.replace("/", SLASH)).append(RECORD));
      return sb.toString();
   }

   /** Opens the package of c to this agent so its non-public members can be reflected on. */
   static void open(Class<?> c) {
      Module m = c.getModule(), me = Agent.class.getModule();
      if (m.isNamed() && !m.isOpen(c.getPackageName(), me)) {
         Map<String, Set<Module>> pkg = Map.of(c.getPackageName(), Set.of(me));
         instrumentation.redefineModule(m, Set.of(), pkg, pkg, Set.of(), Map.of());
      }
   }

   static String title(Window w) {
      String t = w instanceof Frame f ? f.getTitle() : w instanceof Dialog d ? d.getTitle() : "";
      return t == null ? "" : t;
   }

   /** The showing window of the given class and title (an empty title matches any), or null. */
   static Window findWindow(String cls, String title) {
      for (Window w : Window.getWindows()) {
         if (w.isShowing() && w.getClass().getName().equals(cls)
               && (title == null || title.isEmpty() || title.equals(title(w)))) {
            return w;
         }
      }
      return null;
   }

   /** Children in XML order: a Frame's MenuBar first, a JMenu's menu components, Menu items. */
   static List<Object> children(Object o) {
      List<Object> list = new ArrayList<>();
      if (o instanceof Frame f && f.getMenuBar() != null) {
         list.add(f.getMenuBar());
      }
      if (o instanceof JMenu m) {
         list.addAll(Arrays.asList(m.getMenuComponents()));
      } else if (o instanceof Container c) {
         list.addAll(Arrays.asList(c.getComponents()));
      } else if (o instanceof MenuBar b) {
         for (int i = 0; i < b.getMenuCount(); i++) {
            list.add(b.getMenu(i));
         }
      } else if (o instanceof Menu m) {
         for (int i = 0; i < m.getItemCount(); i++) {
            list.add(m.getItem(i));
         }
      }
      return list;
   }

   /** The component tree of a window as a DOM, each element knowing its component. */
   static final class Tree {
      final Document doc;
      final Map<Object, Element> elements = new IdentityHashMap<>();

      Tree(Window w) throws Exception {
         doc = DocumentBuilderFactory.newInstance().newDocumentBuilder().newDocument();
         doc.appendChild(add(w));
      }

      private Element add(Object o) {
         Element e = doc.createElement("control");
         e.setAttribute("class", o.getClass().getName());
         e.setUserData("component", o, null);
         elements.put(o, e);
         for (Object child : children(o)) {
            e.appendChild(add(child));
         }
         return e;
      }

      String xml() throws Exception {
         Transformer t = TransformerFactory.newInstance().newTransformer();
         t.setOutputProperty(OutputKeys.OMIT_XML_DECLARATION, "yes");
         t.setOutputProperty(OutputKeys.INDENT, "yes");
         t.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", "2");
         StringWriter sw = new StringWriter();
         t.transform(new DOMSource(doc), new StreamResult(sw));
         return sw.toString();
      }

      /** The component the xpath selects, or null. */
      Object find(String xpath) throws Exception {
         Node n = (Node) XPathFactory.newInstance().newXPath().evaluate(xpath, doc, XPathConstants.NODE);
         return n == null ? null : n.getUserData("component");
      }

      /** The indexed xpath of a component, or of its nearest ancestor in the tree; null if none. */
      String xpath(Component c) {
         while (c != null && !elements.containsKey(c)) {
            c = c.getParent();
         }
         if (c == null) {
            return null;
         }
         StringBuilder sb = new StringBuilder();
         for (Node n = elements.get(c); n instanceof Element; n = n.getParentNode()) {
            String cls = ((Element) n).getAttribute("class");
            int k = 1;
            for (Node s = n.getPreviousSibling(); s != null; s = s.getPreviousSibling()) {
               k += cls.equals(((Element) s).getAttribute("class")) ? 1 : 0;
            }
            sb.insert(0, "/control[@class='" + cls + "'][" + k + "]");
         }
         return sb.toString();
      }
   }
}
